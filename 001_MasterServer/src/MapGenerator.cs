/*
 * Builds a destructible tile grid that every client reproduces from the shared seed string.
 * GenerateMap fills random walls and smooths them into caves, and BuildTiles keeps one collider
 * child per solid cell. Grid edits take effect when something sets m_changeMap, which the next
 * Update consumes by rebuilding. Query methods find cells by index or by distance from a world
 * point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可炸毁的格子地图：用 seed（服务器生成，pServerMsgCreateAutoMap 发给客户端）随机填墙再平滑，
/// 各端用同一个 seed 得到同样的地图。爆炸扣格子血量，格子变空时设置 m_changeMap。
/// </summary>
public class MapGenerator : MonoBehaviour
{
    /// <summary>
    /// Read when Awake generates the map, so it has to be set before this component is instantiated
    /// for all ends to match.
    /// </summary>
    public static string seed = "0";

    static MapGenerator g_me;

    public int width = 64;
    public int height = 36;
    public float m_TileSize = 1f;
    public int m_FillPercent = 45;      // 随机填墙的百分比
    public int m_SmoothTimes = 5;
    [HideInInspector]
    public bool m_changeMap;            // 有格子变空，地图显示要重建

    mapGezi[,] m_map;
    GameObject[,] m_tiles;

    // 当前场景里的地图，没有时为 null
    public static MapGenerator getMe()
    {
        return g_me;
    }

    void Awake()
    {
        g_me = this;
        GenerateMap();
        BuildTiles();
    }

    void Update()
    {
        if (m_changeMap)
        {
            m_changeMap = false;
            BuildTiles();
        }
    }

    // 格子和子物体对齐：非空格子有碰撞体，变空的拆掉
    void BuildTiles()
    {
        // Created once; later calls only add children for cells that became solid and destroy
        // those for cells that became empty.
        if (m_tiles == null)
        {
            m_tiles = new GameObject[width, height];
        }
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                bool solid = m_map[x, y].type != TileType.Empty;
                if (solid && m_tiles[x, y] == null)
                {
                    GameObject t = new GameObject("tile_" + x + "_" + y);
                    t.transform.SetParent(transform);
                    t.transform.position = m_map[x, y].position;
                    t.AddComponent<BoxCollider>().size = Vector3.one * m_TileSize;
                    t.AddComponent<DynMeshCollider>();
                    m_tiles[x, y] = t;
                }
                else if (!solid && m_tiles[x, y] != null)
                {
                    Destroy(m_tiles[x, y]);
                    m_tiles[x, y] = null;
                }
            }
        }
    }

    void OnDestroy()
    {
        if (g_me == this)
        {
            g_me = null;
        }
    }

    void GenerateMap()
    {
        // 字符串自己算哈希，保证各端一样
        int hash = 17;
        string s = seed ?? string.Empty;
        for (int i = 0; i < s.Length; i++)
        {
            hash = unchecked(hash * 31 + s[i]);
        }
        System.Random rand = new System.Random(hash);

        m_map = new mapGezi[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                mapGezi gezi = new mapGezi();
                gezi.x = x;
                gezi.y = y;
                bool border = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                // Border cells are always walls. Inner cells become walls with m_FillPercent
                // chance, drawn in a fixed x-then-y order so the random sequence lines up on every
                // client.
                gezi.type = (border || rand.Next(0, 100) < m_FillPercent) ? TileType.Wall : TileType.Empty;
                // Centers the grid on this transform: with width 64 and tile size 1, x = 0 lands
                // at -31.5 and x = 63 at 31.5.
                gezi.position = transform.position + new Vector3((x - width / 2f + 0.5f) * m_TileSize, (y - height / 2f + 0.5f) * m_TileSize, 0);
                gezi.r = m_TileSize / 2;
                m_map[x, y] = gezi;
            }
        }
        for (int i = 0; i < m_SmoothTimes; i++)
        {
            SmoothMap();
        }
    }

    // 周围墙多于 4 个变成墙，少于 4 个变空
    void SmoothMap()
    {
        // New types go into a separate array so every cell is judged on the previous pass, not on
        // neighbors already updated in this one.
        TileType[,] next = new TileType[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                int walls = WallCount(x, y);
                // Exactly 4 wall neighbors keeps the current type. Border cells stay walls: a
                // corner sees 5 outside cells, and an edge cell sees 3 outside cells plus 2 border
                // walls.
                next[x, y] = walls > 4 ? TileType.Wall : (walls < 4 ? TileType.Empty : m_map[x, y].type);
            }
        }
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                m_map[x, y].type = next[x, y];
            }
        }
    }

    int WallCount(int gx, int gy)
    {
        int count = 0;
        for (int x = gx - 1; x <= gx + 1; x++)
        {
            for (int y = gy - 1; y <= gy + 1; y++)
            {
                if (x == gx && y == gy)
                {
                    continue;
                }
                // 地图外算墙
                if (x < 0 || y < 0 || x >= width || y >= height || m_map[x, y].type != TileType.Empty)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public mapGezi getmapGezi(int x, int y)
    {
        if (m_map == null || x < 0 || y < 0 || x >= width || y >= height)
        {
            return null;
        }
        return m_map[x, y];
    }

    // 中心在 pos 半径 r 内的所有格子
    public List<mapGezi> getmapGezi_r(Vector3 pos, float r)
    {
        List<mapGezi> list = new List<mapGezi>();
        if (m_map == null)
        {
            return list;
        }
        pos.z = transform.position.z;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Scans every cell, 2304 at the default 64 × 36, and compares in-plane distance
                // because pos.z was moved onto the map's plane.
                if (Vector3.Distance(m_map[x, y].position, pos) <= r)
                {
                    list.Add(m_map[x, y]);
                }
            }
        }
        return list;
    }

    // 子弹打到的格子：半径 r 内最近的非空格子，没有时为 null
    public mapGezi getmapGezi_r_zidan(Vector3 pos, float r)
    {
        mapGezi best = null;
        // Starting at r and comparing with <= lets a cell exactly r away win; among equally close
        // solid cells, the one scanned last is kept.
        float bestDis = r;
        List<mapGezi> list = getmapGezi_r(pos, r);
        pos.z = transform.position.z;
        for (int i = 0; i < list.Count; i++)
        {
            float d = Vector3.Distance(list[i].position, pos);
            if (list[i].type != TileType.Empty && d <= bestDis)
            {
                best = list[i];
                bestDis = d;
            }
        }
        return best;
    }
}
