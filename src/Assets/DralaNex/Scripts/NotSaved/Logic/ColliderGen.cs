/*
 * Builds 2D edge colliders around the tile an object stands in, reading the block grid. It
 * rebuilds in FixedUpdate only when that tile changes or a refresh is requested. Types 1 and 2
 * give a single floor edge on top of a block below an empty tile, while other types outline every
 * solid face bordering the empty tiles of the 3x3 area around the object. Those faces are gathered
 * as directed unit edges and joined end to end into polylines, each going into its own
 * EdgeCollider2D. Colliders are added when the array runs out, and any left unused are disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderGen : MonoBehaviour
{
    public GameObject TheObject;
    /// <summary>
    /// When this is not CHAIN_ENEMY_TYPE.NONE, solidity comes from CanSpawnOnBlock with this value
    /// instead of from visibility.
    /// </summary>
    public int onBlockType;
    /// <summary>
    /// Selects jail visibility instead of normal visibility when testing blocks.
    /// </summary>
    public bool JailedEnemy;

    /// <summary>
    /// Grows at run time when a build needs more polylines than there are colliders.
    /// </summary>
    public EdgeCollider2D[] _TheColliders;

    /// <summary>
    /// Forces one rebuild even when the tile hasn't changed.
    /// </summary>
    private bool _RefreshColliders = true;

    private int _LastPosX;
    private int _LastPosY;

    private struct ColliderEdge
    {
        public Vector2 point1;
        public Vector2 point2;

        public ColliderEdge(Vector2 p1, Vector2 p2)
        {
            point1 = p1;
            point2 = p2;
        }
    }
    /// <summary>
    /// Holds 36 edges, the most the 3x3 scan can make: nine tiles with four faces each.
    /// </summary>
    private List<ColliderEdge> _ColliderEdgeList = new List<ColliderEdge>(MAX_EDGES);
    private const int MAX_EDGES = 36;

    /// <summary>
    /// Points are written outward from the middle index 37, forward toward 73 and back toward 1, so
    /// a 36-edge chain fits in the 74 slots whichever way it grows.
    /// </summary>
    private Vector2[] _ColliderPoints = new Vector2[MAX_POINTS];
    private const int MAX_POINTS = MAX_POINTS_MID * 2;
    private const int MAX_POINTS_MID = MAX_EDGES + 1;

    private int _type;
    /// <summary>
    /// Clears the edge list and disables every collider. Zeroing the last tile alone would not
    /// force a rebuild for an object at tile (0, 0), which is why _RefreshColliders is set too.
    /// </summary>
    public void Reset(int type)
    {
        _RefreshColliders = true;
        _LastPosX = 0;
        _LastPosY = 0;
        _type = type;
        for (int i = 0; i < _TheColliders.Length; i++)
        {
            _TheColliders[i].enabled = false;
        }
        _ColliderEdgeList.Clear();
        enabled = true;
    }

    public void Disable()
    {
        Reset(0);
        // Reset turns off the colliders, and disabling the component then stops FixedUpdate from
        // running.
        enabled = false;
    }

    public void FixedUpdate()
    {
        // Casting truncates toward zero, so a position of (3.7, 5.2) gives tile (3, 5).
        int tileX = (int)(TheObject.transform.position.x);
        int tileY = (int)(TheObject.transform.position.y);

        if (tileX == _LastPosX && tileY == _LastPosY && _RefreshColliders == false)
        {
            return;
        }
        _RefreshColliders = false;
        _LastPosX = tileX;
        _LastPosY = tileY;

        if (_type == 1)
        {
            // Type 1 places an edge from (x, y) to (x+1, y) along the top of the tile below, but
            // only if the object's own tile is empty. The tile below may also count as solid when
            // it is physically moving (see IsBlockHere).
            if (!IsBlockHere(tileX, tileY, false) && IsBlockHere(tileX, tileY - 1, true))
            {
                _TheColliders[0].points = new Vector2[] { new Vector2(tileX, tileY), new Vector2(tileX + 1, tileY) };
                _TheColliders[0].enabled = true;
                return;
            }

            _TheColliders[0].enabled = false;
            return;
        }
        else if (_type == 2)
        {
            // Type 2 also requires that the object's tile holds no liquid, and it doesn't count
            // moving blocks.
            if (!IsBlockLiquid(tileX, tileY) && !IsBlockHere(tileX, tileY, false) && IsBlockHere(tileX, tileY - 1, false))
            {
                _TheColliders[0].points = new Vector2[] { new Vector2(tileX, tileY), new Vector2(tileX + 1, tileY) };
                _TheColliders[0].enabled = true;
                return;
            }

            _TheColliders[0].enabled = false;
            return;
        }

        // Each solid neighbour of an empty tile adds one unit edge along their shared face. Edges
        // run clockwise around the empty tile (top left to right, right side downward, bottom
        // right to left, left side upward), so the chaining below can join one edge's end to
        // another's start.
        for (int yy = tileY - 1; yy <= tileY + 1; yy++)
        {
            for (int xx = tileX - 1; xx <= tileX + 1; xx++)
            {
                if (!IsBlockHere(xx, yy, false))
                {
                    if (IsBlockHere(xx, yy + 1, false))
                    {
                        _ColliderEdgeList.Add(new ColliderEdge(new Vector2(xx, yy + 1), new Vector2(xx + 1, yy + 1)));
                    }
                    if (IsBlockHere(xx + 1, yy, false))
                    {
                        _ColliderEdgeList.Add(new ColliderEdge(new Vector2(xx + 1, yy + 1), new Vector2(xx + 1, yy)));
                    }
                    if (IsBlockHere(xx, yy - 1, false))
                    {
                        _ColliderEdgeList.Add(new ColliderEdge(new Vector2(xx + 1, yy), new Vector2(xx, yy)));
                    }
                    if (IsBlockHere(xx - 1, yy, false))
                    {
                        _ColliderEdgeList.Add(new ColliderEdge(new Vector2(xx, yy), new Vector2(xx, yy + 1)));
                    }
                }
            }
        }

        int pi = 0;

        if (_ColliderEdgeList.Count != 0)
        {
            do
            {
                // Each polyline starts from the first remaining edge, placed in the middle of the
                // point buffer.
                int ti = MAX_POINTS_MID;
                _ColliderPoints[ti++] = _ColliderEdgeList[0].point1;
                _ColliderPoints[ti++] = _ColliderEdgeList[0].point2;

                int tLast;

                bool found;
                Vector2 s1 = _ColliderEdgeList[0].point1;
                Vector2 s2 = _ColliderEdgeList[0].point2;
                Vector2 pDiff = s2 - s1;
                _ColliderEdgeList.RemoveAt(0);
                // The forward pass repeatedly takes an edge that starts where the chain ends: a
                // step in the same direction moves the last point, while a turn adds a point and
                // sets the new direction. For example, edges (0,1)-(1,1), (1,1)-(2,1) and
                // (2,1)-(2,0) give the points (0,1), (2,1), (2,0).
                do
                {
                    found = false;
                    Vector2 vDiff;
                    for (int i = 0; i < _ColliderEdgeList.Count; i++)
                    {
                        if (_ColliderEdgeList[i].point1 == s2)
                        {
                            vDiff = _ColliderEdgeList[i].point2 - _ColliderEdgeList[i].point1;

                            if (vDiff == pDiff)
                            {
                                _ColliderPoints[ti - 1] = _ColliderEdgeList[i].point2;
                            }
                            else
                            {
                                _ColliderPoints[ti++] = _ColliderEdgeList[i].point2;
                                pDiff = vDiff;
                            }

                            s2 = _ColliderEdgeList[i].point2;
                            _ColliderEdgeList.RemoveAt(i);
                            found = true;
                            break;
                        }
                    }
                } while (found);

                tLast = ti - 1;

                ti = MAX_POINTS_MID - 1;
                // The backward pass grows the chain into lower indices from its first point,
                // taking edges that end where the chain begins and comparing against the first
                // stored segment's direction.
                pDiff = _ColliderPoints[MAX_POINTS_MID + 1] - _ColliderPoints[MAX_POINTS_MID];
                s2 = s1;
                do
                {
                    found = false;
                    Vector2 vDiff;
                    for (int i = 0; i < _ColliderEdgeList.Count; i++)
                    {
                        if (_ColliderEdgeList[i].point2 == s2)
                        {
                            vDiff = _ColliderEdgeList[i].point2 - _ColliderEdgeList[i].point1;
                            if (vDiff == pDiff)
                            {
                                _ColliderPoints[ti + 1] = _ColliderEdgeList[i].point1;
                            }
                            else
                            {
                                _ColliderPoints[ti--] = _ColliderEdgeList[i].point1;
                                pDiff = vDiff;
                            }

                            s2 = _ColliderEdgeList[i].point1;
                            _ColliderEdgeList.RemoveAt(i);
                            found = true;
                            break;
                        }
                    }
                } while (found);

                // Slots before the first point are filled with that point and slots after the last
                // with the last one, so the whole 74-point array is one polyline whose padding
                // adds only zero-length segments.
                for (int i = 0; i <= ti; i++)
                {
                    _ColliderPoints[i] = _ColliderPoints[ti + 1];
                }

                for (int i = tLast + 1; i < _ColliderPoints.Length; i++)
                {
                    _ColliderPoints[i] = _ColliderPoints[tLast];
                }

                // When there are more polylines than colliders, the array grows by one and a new
                // EdgeCollider2D is added to this GameObject.
                if (pi >= _TheColliders.Length)
                {
                    System.Array.Resize(ref _TheColliders, pi + 1);
                    _TheColliders[pi] = gameObject.AddComponent<EdgeCollider2D>() as EdgeCollider2D;
                }
                _TheColliders[pi].points = _ColliderPoints;
                _TheColliders[pi++].enabled = true;

            } while (_ColliderEdgeList.Count > 0);
        }

        // Turns off colliders left over from an earlier build that had more polylines.
        for (int i = pi; i < _TheColliders.Length; i++)
        {
            _TheColliders[i].enabled = false;
        }
    }

    /// <summary>
    /// A tile counts as solid by visibility (jail visibility for jailed enemies), or by
    /// CanSpawnOnBlock when onBlockType is set, which replaces the visibility result.
    /// </summary>
    private bool IsBlockHere(int x, int y, bool checkPhyMoveTop)
    {
        if (x < 0 || x >= Globals.LevelController.CurrInfo.levelSizeWidth) //if out of bounds, we just say there is a block there so player can't reach out of bounds
            return true;
        if (y < 0 || y >= Globals.LevelController.CurrInfo.levelSizeHeight)
            return true;

        bool ret;
        if (JailedEnemy)
        {
            ret = Globals.Blocks.IsVisibleJail(x, y);
        }
        else
        {
            ret = Globals.Blocks.IsVisible(x, y);
        }

        if (onBlockType != (int)CHAIN_ENEMY_TYPE.NONE)
        {
            ret = Globals.Blocks.CanSpawnOnBlock(x, y, onBlockType);
        }

        // Only type 1's check of the tile below treats an empty tile as solid when IsPhysMoving
        // reports it with -1.
        if (checkPhyMoveTop && _type == 1)
        {
            if (!ret && Globals.Blocks.IsPhysMoving(x, y, -1))
            {
                ret = true;
            }
        }

        return ret;
    }

    /// <summary>
    /// Out-of-bounds tiles count as not liquid, whereas IsBlockHere counts them as solid.
    /// </summary>
    private bool IsBlockLiquid(int x, int y)
    {
        if (x < 0 || x >= Globals.LevelController.CurrInfo.levelSizeWidth)
            return false;
        if (y < 0 || y >= Globals.LevelController.CurrInfo.levelSizeHeight)
            return false;
        return Globals.Blocks.IsLiquid(x, y);
    }

    /// <summary>
    /// Requests a rebuild on the next FixedUpdate, for when blocks change while the object stays in
    /// the same tile.
    /// </summary>
    public void RefreshColliders()
    {
        _RefreshColliders = true;
    }
}
