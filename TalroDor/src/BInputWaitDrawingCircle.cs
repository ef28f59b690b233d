/*
 * Watches left-mouse drags, records the pointer's world positions, and on release tests whether
 * the stroke forms a circle and, depending on circleMode, which way it was drawn. Settings come
 * only through SetDrawingCircle, since the fields are private. A matching stroke invokes the
 * callback; in once mode the component then destroys itself, otherwise it keeps waiting for
 * further strokes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class BInputWaitDrawingCircle : MonoBehaviour
{
    private UnityAction mOnInput;

    /// <summary>
    /// 运行时 = once 时，运行1次后销毁，为multiple时，可以运行多次
    /// </summary>
    private BD_InputWaitingTimes waitingTimes;
    /// <summary>
    /// 画圆的方向
    /// </summary>
    private BD_CircleMode circleMode;
    /// <summary>
    /// 允许的误差
    /// </summary>
    [Range(0f, 1f)]
    private float deviation ;
    /// <summary>
    /// 可以识别的最小圆半径
    /// </summary>
    [Range(0.7f, 5f)]
    private float minRadius ;

    /// <summary>
    /// 是否开始画
    /// </summary>
    private bool m_startDraw = false;
    /// <summary>
    /// 用于存储更新位置
    /// </summary>
    private Vector3 oldPosition;
    /// <summary>
    /// 存储画图的时候所有的坐标
    /// </summary>
    private List<Vector2> allPoint = new List<Vector2>();

    void Start()
    {
        minRadius = 0.7f;
    }

    void Update()
    {
        if (!m_startDraw && Input.GetMouseButtonDown(0))
        {
            // Presses that start over a UI element are ignored, so clicks on buttons do not begin
            // a stroke.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            allPoint.Clear();
            m_startDraw = true;
            // The world point is a Vector3; adding it to the Vector2 list keeps only x and y.
            oldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            allPoint.Add(oldPosition);
        }
        else if (Input.GetMouseButton(0) && m_startDraw && oldPosition != Camera.main.ScreenToWorldPoint(Input.mousePosition))
        {
            // A point is added only when the pointer has moved, so holding still adds no
            // duplicates.
            oldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            allPoint.Add(oldPosition);
        }
        else if (Input.GetMouseButtonUp(0) && m_startDraw)
        {
            m_startDraw = false;
            CheckCircle();
            CheckCircleDirection();     
        }
    }

    /// <summary>
    /// 检查图形
    /// </summary>
    void CheckCircle()
    {
        switch (circleMode)
        {
            case BD_CircleMode.cmDontCare:
                if (CheckCircleState())
                {
                    CallBack();
                }
                break;

            case BD_CircleMode.cmClockwise:
                // Clockwise needs CheckCircleDirection to return true and anticlockwise needs
                // false; cmDontCare checks the shape only.
                if (CheckCircleState() && CheckCircleDirection())
                {
                    CallBack();
                }
                break;

            case BD_CircleMode.cmAntiClockwise:
                if (CheckCircleState() && !CheckCircleDirection())
                {
                    CallBack();
                }
                break;
        }
    }

    /// <summary>
    /// 检查是否是个圆
    /// </summary>
    /// <returns></returns>
    bool CheckCircleState()
    {
        // At least 5 points are needed before any shape test.
        if (allPoint.Count <= 4)
        {
            return false;
        }

        //求出相距最远的两个点
        float _farthestDistance = 0;
        Vector2 _startPos = Vector2.zero;
        Vector2 _endPos = Vector2.zero;
        // Compares every pair of points (n squared distance checks) and takes the farthest pair as
        // a diameter.
        for (int i = 0; i < allPoint.Count; i++)
        {
            for (int j = 0; j < allPoint.Count; j++)
            {
                float _distance = Vector2.Distance(allPoint[i], allPoint[j]);
                if (_distance > _farthestDistance)
                {
                    _farthestDistance = _distance;
                    _startPos = allPoint[i];
                    _endPos = allPoint[j];
                }
            }
        }

        //求出圆心
        Vector2 _center = new Vector2((_startPos.x + _endPos.x) / 2, (_startPos.y + _endPos.y) / 2);

        // The radius is measured from the first point, e.g. a farthest pair (0,0) and (2,0) gives
        // centre (1,0), and a first point at (0,0) gives radius 1.
        float _radius = Vector2.Distance(allPoint[0], _center);

        //半径必须大于0.5m
        if (_radius < 0.5f)
        {
            return false;
        }

        //开始和结束点的距离不能超过半径
        if (Vector2.Distance(allPoint[0], allPoint[allPoint.Count - 1]) > _radius)
        {
            return false;
        }

        bool _isCircle = true;
        for (int i = 1; i < allPoint.Count; i++)
        {
            float _distance = Vector2.Distance(allPoint[i], _center);
            // Each point must lie within radius times deviation of the radius; with radius 1 and
            // deviation 0.2, every distance must fall between 0.8 and 1.2.
            if (Mathf.Abs(_distance - _radius) > _radius * deviation)
            {
                _isCircle = false;
            }
        }

        return _isCircle;
    }

    /// <summary>
    /// 检查画线的方向
    ///取第一个点、四分之一处的点和一半处的点，
    ///利用这三个点计算出它们构成的三角形在笛卡尔坐标系里的有向面积，根据符号确定方向
    /// </summary>
    bool CheckCircleDirection()
    {
        // With 9 points, (8 x 0.25) and (8 x 0.5) give sample indices 2 and 4.
        Vector2 _point1 = allPoint[0];
        Vector2 _point2 = allPoint[(int)((allPoint.Count - 1) * 0.25f)];
        Vector2 _point3 = allPoint[(int)((allPoint.Count - 1) * 0.5f)];

        float _S = (_point2.x - _point1.x) * (_point3.y - _point1.y) - (_point2.y - _point1.y) * (_point3.x - _point1.x);

        //小于0为顺时针，大于0为逆时针
        return _S < 0;
    }


    void CallBack()
    {
        if (mOnInput != null)
        {
            mOnInput();
        }

        // Only once mode removes the component; other modes stay active for the next stroke.
        if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce)
        {
            GameObject.Destroy(this);
        }
    }

    /// <summary>
    /// 设置等待画圆
    /// 以下画圆的逻辑为利用欧式距离来检查每个点与圆心的距离
    /// </summary>
    /// <param name="_circleMode">画圆的模式</param>
    /// <param name="_deviation">圆弧允许的偏差（0-1）</param>
    /// <param name="_oninput">回调函数</param>
    /// <param name="_waitingTimes">画圆等待的运行次数</param>
    public BInputWaitDrawingCircle SetDrawingCircle(BD_CircleMode _circleMode, float _deviation, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes)
    {
        mOnInput = _oninput;
        circleMode = _circleMode;
        deviation = _deviation;
        waitingTimes = _waitingTimes;
        return this;
    }

    /// <summary>
    /// Same as the shorter overload, but also sets minRadius.
    /// </summary>
    public BInputWaitDrawingCircle SetDrawingCircle(BD_CircleMode _circleMode, float _minRadius, float _deviation, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes)
    {
        mOnInput = _oninput;
        circleMode = _circleMode;
        deviation = _deviation;
        waitingTimes = _waitingTimes;
        minRadius = _minRadius;
        return this;
    }
}
