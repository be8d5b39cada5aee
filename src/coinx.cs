/*
 * Moves this object each physics step along a direction vector that mouse drags push and that
 * steadily bends toward a reference transform. Update turns new mouse movement into a small push
 * on the XZ plane. FixedUpdate adds that push to the direction, clears it, blends the direction
 * toward the reference and translates.
 */
using UnityEngine;

public class coinx : MonoBehaviour 
{
    public Transform reference;

//System Handled
    private Vector3 vecDirection;

//user var
    private Vector3 speed = Vector3.zero;
    public Vector3 acceleration = new Vector3(0f,0f,0f);

    private Vector3 sensor = Vector3.zero;
    private Vector3 sensorLast = Vector3.zero;

//User Conf
	private float gravityFilter = 0.008f;
	private float speedFilter = 2f;

    void Start()
    {
    }
    void Update()
    {
        sensorLast = sensor;
        sensor = Input.mousePosition;

        // No drag this frame: keep what the next physics step has yet to apply.
        if (sensor == sensorLast) return;

        acceleration += sensor - sensorLast;
        acceleration.z = acceleration.y;
        acceleration.y = 0f;
        // Only the direction is kept, so any drag becomes a push of length 0.01 opposite the drag,
        // with screen Y mapped to world Z.
        acceleration = acceleration.normalized * -0.01f;
    }

    void FixedUpdate()
    {
        Vector3 vecMovement = transform.position;
        Vector3 endPos = vecMovement + acceleration;
        // Each drag is applied by one physics step only.
        acceleration = Vector3.zero;
        Debug.DrawLine(vecMovement, endPos, Color.white);

        vecDirection = vecDirection + (endPos - vecMovement);
        Debug.DrawRay(vecMovement, vecDirection, Color.yellow);

        Vector3 vecDirectionReference = reference.position - vecMovement;
        Debug.DrawRay(vecMovement, vecDirectionReference, Color.red);


        // At 0.008, each step closes 0.8% of the gap toward the reference offset.
        vecDirection = Vector3.Lerp(vecDirection, vecDirectionReference, gravityFilter);
        Debug.DrawRay(vecMovement, vecDirection, Color.green);

        transform.Translate(vecDirection * speedFilter, Space.World);
    }
}
