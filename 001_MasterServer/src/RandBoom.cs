/*
 * Every m_rand_tick seconds, and only on the server, picks a random map cell away from the edges
 * and asks the server to create a bomb there.
 */
using UnityEngine;

public class RandBoom
{
   
    private float m_cur_time = 0;
    public float m_rand_tick = 5f;

    public void Update()
    {
        if (!CommonConstants.isServer)
        {
            return;
        }

        m_cur_time += Time.deltaTime;

        if (m_rand_tick < m_cur_time)
        {
            m_cur_time = 0;
            // The integer Random.Range excludes its maximum, so x runs from 5 to width − 6.
            int x = Random.Range(5, MapGenerator.getMe().width - 5);
            int y = Random.Range(5, MapGenerator.getMe().height - 5);
            mapGezi map = MapGenerator.getMe().getmapGezi(x, y);

            if (map != null)
            {
                pClientCreateBoomDan.getMe().SendToServer(map.position.x, map.position.y);
            }
           
        }
    }
}
