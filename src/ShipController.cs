using UnityEngine;

/// <summary>
/// Moves and turns the ship at its speed. The player's ship takes throttle, rudder and fire from
/// the input; a bot's StatePatternEnemy sets them through Move and Steer.
/// </summary>
public class ShipController : MonoBehaviour
{
    public bool controlledByInput = true;
    /// <summary>
    /// Degrees a second at full rudder.
    /// </summary>
    public float turnSpeed = 45f;

    float _throttle;
    float _rudder;
    GameShip _ship;

    void Awake()
    {
        _ship = GetComponent<GameShip>();
    }

    void Update()
    {
        if (controlledByInput)
        {
            Move(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"));

            if (Input.GetButton("Fire1"))
            {
                _ship.FireTorpedo();
            }

            if (Input.GetButton("Fire2"))
            {
                _ship.FireMachingun();
            }
        }

        transform.eulerAngles += new Vector3(0f, _rudder * turnSpeed * Time.deltaTime, 0f);
        transform.Translate(Vector3.forward * (_throttle * _ship.UnitStats.speed * Time.deltaTime));
    }

    public void Move(float throttle, float rudder)
    {
        _throttle = throttle;
        _rudder = rudder;
    }

    /// <summary>
    /// Puts the rudder towards a point; gives the angle still to turn, in degrees.
    /// </summary>
    public float Steer(Vector3 point, float throttle)
    {
        Vector3 direction = point - transform.position;
        float angle = Mathf.DeltaAngle(transform.eulerAngles.y, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg);
        Move(throttle, Mathf.Clamp(angle / 10f, -1f, 1f));
        return angle;
    }
}
