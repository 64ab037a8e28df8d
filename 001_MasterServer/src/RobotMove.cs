/*
 * Moves an object on the server only. After startTime seconds, it glides to Points[0]. It then
 * cycles through Points forever, waiting each point's time before moving to the next. The sound
 * plays during each move and stops on arrival.
 */
using System.Collections;
using UnityEngine;

public class RobotMove : MonoBehaviour
{
    public float startTime;
    public PointInfo[] Points;
    public float moveSpeed;
    /// <summary>
    /// True while the object is waiting at a point. It is false during a move.
    /// </summary>
    private bool loop;
    private float loopTimer;
    private float startTimer;
    /// <summary>
    /// Index of the current point, wrapping modulo Points.Length.
    /// </summary>
    private int i;
    private bool start = true;
    public SoundEffet m_moveSoundEffet;
    private void Update()
    {
        if(!CommonConstants.isServer) {
            return;
        }

        startTimer += Time.deltaTime;
        if (start && startTimer >= startTime){
            start = false;
            m_moveSoundEffet.PlaySound();
            StartCoroutine(StartMove());
        }

        if (loop)
        {
            loopTimer += Time.deltaTime;
            if(loopTimer >= Points[i].time)
            {
                m_moveSoundEffet.PlaySound();
                // Targets the next point, wrapping around. For example, with 3 points and i at 2,
                // the target is Points[0].
                StartCoroutine(Move(Points[(i + 1) % Points.Length].vec));
                loop = false;
            }
        }
    }

    IEnumerator StartMove()
    {
        // Starts at 100 so the loop runs at least once.
        float distance = 100;
        while(distance > 0.05f)
        {
            distance = Vector3.Distance(this.transform.position, Points[0].vec);
            // The lerp fraction is moveSpeed*deltaTime divided by the distance, so each step is
            // about moveSpeed*deltaTime long. For example, with speed 2, dt 0.02 and distance 10,
            // t is 0.004 and the step is 0.04.
            this.transform.position = Vector3.Lerp(this.transform.position, Points[0].vec, moveSpeed * Time.deltaTime / distance);
            yield return null;
        }

        // Snaps the last 0.05 so the object rests exactly on Points[0].
        this.transform.position = Points[0].vec;
        loop = true;
        m_moveSoundEffet.StopSound();
    }

    IEnumerator Move(Vector3 endvec)
    {
        float distance = Vector3.Distance(this.transform.position, endvec);
        while (distance > 0.1f)
        {
            this.transform.position = Vector3.Lerp(this.transform.position, endvec, moveSpeed * Time.deltaTime / distance);
            distance = Vector3.Distance(this.transform.position, endvec);
            yield return null;
        }

        // Arrival advances i and restarts the wait for the new point's time.
        i++;
        i = i % Points.Length;
        loopTimer = 0;
        loop = true;
        m_moveSoundEffet.StopSound();
    }

}
