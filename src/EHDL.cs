/*
 * An empty component plus the delegate types, one per payload type, that EventManager's events
 * take as handlers.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class EHDL : MonoBehaviour
{
}

public delegate void EhdlGameState(GameState pstate);
public delegate void EhdlUIType(UIType ptype);
public delegate void EhdlCameraState(CameraState pstate);
public delegate void EhdlCoin(Coin pcoin);
public delegate void EhdlAward(Award paward);
public delegate void EhdlBool(bool pvalue);
