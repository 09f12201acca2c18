/*
 * Moves a projectile every physics step, either in a straight line at fixed speeds or on a
 * parabola from pointA toward pointB, tilting it to match its velocity. Start computes the launch
 * velocity for the parabola, and FixedUpdate adds gravity that grows with elapsed time. OnDisable
 * clears the straight speeds and, when Loc_Reset is set, reruns Start so the next enable
 * relaunches from pointA.
 */
using UnityEngine;

public class Trajectory : MonoBehaviour
{
    public enum Flight_Type
    {
        straight,
        parabola
    };

    public enum Enemy_Minion
    {
        Enemy_s,
        Minion_s
    };

    public Flight_Type F_Type;

    public Enemy_Minion E_M_Type;

    public float speed_x;

    public float speed_y;

    public float ShotSpeed = 10;

    public float g = -10;

    private float time;

    public Transform pointA;

    public Transform pointB;

    private Vector3 speed;

    private Vector3 Gravity;

    private Vector3 currentAngle;

    public float dTime = 0;



    public bool Loc_SEEK;

    public bool Loc_Reset = false;

    private void OnDisable()
    {
        speed_x = 0;
        speed_y = 0;

        Loc_SEEK = false;
        if (Loc_Reset && pointB!=null)
        {
            Start();
        }
    }

    private void Start()
    {
        if (F_Type == Flight_Type.parabola)
        {
            //might NOT touch pointB
            time = Vector3.Distance(pointA.position, pointB.position) /ShotSpeed;
            transform.position = pointA.position;

            // The velocity is chosen so that gravity g brings the projectile to pointB after time.
            // Example: pointA (0,0), pointB (10,0), ShotSpeed 10 and g -10 give time 1 and speed
            // (10, 5, 0), with the apex at 0.5 s.
            speed = new Vector3((pointB.position.x - pointA.position.x) / time,
                                (pointB.position.y - pointA.position.y) / time - 0.5f * g * time,
                                (pointB.position.z - pointA.position.z) / time);

            Gravity = Vector3.zero;
            dTime = 0;
        }

    }

    private void FixedUpdate()
    {
        if (F_Type == Flight_Type.straight)
        {
            if (E_M_Type == Enemy_Minion.Minion_s)
            {
                // Translate works in local space. The enemy branch negates x, so enemies travel
                // the opposite way.
                transform.Translate(speed_x * Time.deltaTime, speed_y * Time.deltaTime, 0);
            }
            else
            {
                transform.Translate(speed_x * Time.deltaTime * -1, speed_y * Time.deltaTime, 0);
            }
        }
        else
        {
            // dTime is increased before it is used, so the velocity already includes this step's
            // gravity.
            Gravity.y = g * (dTime += Time.deltaTime);
            transform.position += (speed + Gravity) * Time.deltaTime;

            if (E_M_Type == Enemy_Minion.Minion_s)
            {
                if (Loc_SEEK)
                {
                    currentAngle.y = 180;
                    // The tilt follows the slope of the current velocity.
                    currentAngle.z = Mathf.Atan((speed.y + Gravity.y) / speed.x) * Mathf.Rad2Deg;
                }
                else
                {
                    // A y rotation of 180 mirrors the object, so its z tilt takes the opposite
                    // sign. Enemies pair the signs the other way round from minions.
                    currentAngle.y = 0;
                    currentAngle.z = -Mathf.Atan((speed.y + Gravity.y) / speed.x) * Mathf.Rad2Deg;
                }
            }
            else
            {
                if (!Loc_SEEK)
                {
                    currentAngle.y = 0;
                    // If speed.x is 0 the ratio is infinite and Atan gives plus or minus 90
                    // degrees.
                    currentAngle.z = Mathf.Atan((speed.y + Gravity.y) / speed.x) * Mathf.Rad2Deg;
                }
                else
                {
                    currentAngle.y = 180;
                    currentAngle.z = -Mathf.Atan((speed.y + Gravity.y) / speed.x) * Mathf.Rad2Deg;
                }
            }

            transform.eulerAngles = currentAngle;
        }
    }
}
