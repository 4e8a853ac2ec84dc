/*
 * Chooses a facing for a unit in one pass on activation and leaves the result in the public
 * direction field. It casts horizontal rays both ways from the search point, weighs walls and
 * distances, and lets a layer-11 hit override the choice. It then pushes the unit back from
 * anything too close ahead, turns the skeleton and finishes with 1.
 */
using UnityEngine;

/// <summary>
/// 单位找方向 ai
/// </summary>
public class UnitAIFindDirection : UnitAIBase
{
    public UnitDirection direction;
    private Transform _findPoint;
    private int _layer;
    private float _distance;

    public void Init(Transform findPoint, int layer, float distance = 0)
    {
        InitAnimation();
        _findPoint = findPoint;
        _layer = layer;
        // A distance of 0 selects WallDistanceMin, which is 2.
        _distance = (distance == 0) ? WallDistanceMin : distance;
    }

    public void Active(int param)
    {
        base.Active();
        FindDirection();
    }

    private void FindDirection()
    {
        RaycastHit hit;
        // Both distances start at MaxSearchDistance (200), so a side whose ray hits nothing keeps
        // exactly 200; the equality tests below treat that as open.
        float leftDis = MaxSearchDistance;
        float rightDis = MaxSearchDistance;
        bool leftWall = false;
        bool rightWall = false;
        //向左射线
        if (Physics.Raycast(_findPoint.position, Vector3.left, out hit, MaxSearchDistance, _layer))
        {
            leftDis = Vector3.Distance(_findPoint.position, hit.point);
            //如果触怪物的物体是墙体
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer(Layers.Obstacle.ToString()))
            {
                leftWall = true;
            }
            //怪物左侧被墙体挡住
            else if (Physics.Raycast(_findPoint.position, Vector3.left, out hit, leftDis, 1 << 17))
            {
                // When the first hit is not an obstacle, a second ray limited to that distance
                // looks for layer 17 in between; a hit there shortens the side's distance and
                // counts as a wall.
                leftDis = Vector3.Distance(_findPoint.position, hit.point);
                leftWall = true;
            }
        }
        //向右射线
        if (Physics.Raycast(_findPoint.position, Vector3.right, out hit, MaxSearchDistance, _layer))
        {
            rightDis = Vector3.Distance(_findPoint.position, hit.point);
            //如果触怪物的物体是墙体
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer(Layers.Obstacle.ToString()))
            {
                rightWall = true;
            }
            //怪物右侧被墙体挡住
            else if (Physics.Raycast(_findPoint.position, Vector3.right, out hit, rightDis, 1 << 17))
            {
                rightDis = Vector3.Distance(_findPoint.position, hit.point);
                rightWall = true;
            }
        }
        //两边墙体堵着
        if ((leftWall && rightWall) || (!leftWall && !rightWall))
        {
            // With walls on both sides or on neither, the nearer side wins and a tie goes Right:
            // left 5 and right 8 gives Left.
            direction = (leftDis < rightDis) ? UnitDirection.Left : UnitDirection.Right;
        }
        //左侧墙体堵住，且左侧距离不足
        else if (leftWall && !rightWall && rightDis != MaxSearchDistance
            || !leftWall && rightWall && leftDis == MaxSearchDistance)
        {
            direction = UnitDirection.Right;
        }
        //右侧墙体堵住，且右侧距离不足
        else if (!leftWall && rightWall && leftDis != MaxSearchDistance
            || leftWall && !rightWall && rightDis == MaxSearchDistance)
        {
            direction = UnitDirection.Left;
        }

        // A layer-11 hit within the distance on the side not chosen turns the facing toward it.
        if (direction != UnitDirection.Right && Physics.Raycast(_findPoint.transform.position, Vector3.right, out hit, rightDis, 1 << 11))
        {
            direction = UnitDirection.Right;
        }
        else if (direction != UnitDirection.Left && Physics.Raycast(_findPoint.transform.position, Vector3.left, out hit, leftDis, 1 << 11))
        {
            direction = UnitDirection.Left;
        }

        //两边不堵 查看底下射线y轴有无碰撞
        if (Mathf.Abs(leftDis - rightDis) <= 0.0001f)
        {
            // When both distances match within 0.0001, such as both still 200, the ray tilts 45
            // degrees between up and left and reaches 10 units; a hit on the search layer picks
            // Left.
            Quaternion quaternion = Quaternion.AngleAxis(-45, Vector3.back);
            Vector3 targetDirection = quaternion * Vector3.up;
            if (Physics.Raycast(_findPoint.position, targetDirection, out hit, 10, _layer))
            {
                direction = UnitDirection.Left;
            }
        }

        //当前位置 向设定方向射线检测 不能碰子弹
        if (Physics.Raycast(_findPoint.position, Vector3.right * (int)direction, out hit, _distance,
            1 << 16 | 1 << 17))
        {
            //避开btw凸起
            Vector3 pos = transform.position;
            // Anything on layer 16 or 17 closer than _distance ahead sets x to stand _distance
            // back from it: facing Right, a hit at x 10 with _distance 2 leaves the unit at x 8.
            pos.x = (hit.point - Vector3.right * (int)direction * _distance).x;
            transform.position = pos;
        }

        _animation.transform.eulerAngles = (direction == UnitDirection.Left) ? _rotateLeft : _rotateRight;
        JobFinished(1);
    }
}
