using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Declares no members, so attaching it adds no behaviour to an object.
/// </summary>
public class EHDL : MonoBehaviour
{
}
