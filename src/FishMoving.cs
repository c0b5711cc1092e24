using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Swims a fish along its tDictPath curve. Progress runs from 0 at the first point to 1 at the
/// last and grows by speed (the shoal's PerSpeed) each second, the same rule Spawner uses to place
/// a fish released late.
/// </summary>
public class FishMoving : MonoBehaviour
{
    public float speed;

    private float _percent;
    private List<Vector3> _points;
    private bool _ready;
    private bool _dead;

    // Circling around the path point, for formations with a move type.
    private int _moveType;
    private float _radius;
    private float _rVelocity;
    private float _angle;
    private float _aVelocity;

    private Vector3[] _curve;
    private Transform _thisTransform;

    void Awake()
    {
        _thisTransform = transform;
    }

    /// <summary>
    /// Pooled fish are set up again on every release, so every earlier state is reset here.
    /// </summary>
    public void Init(float perSpeed, int pathID, float percent, SceneState state)
    {
        speed = perSpeed;
        _percent = percent;
        _points = DataManager.instance.getPath(pathID).points;
        _curve = new Vector3[_points.Count];
        _moveType = 0;
        _dead = false;
        _ready = state == SceneState.SceneState_Run;
        enabled = true;

        _place();
    }

    public void InitAdd(int moveType, float radius, float r_velocity, float angle, float a_velocity)
    {
        _moveType = moveType;
        _radius = radius;
        _rVelocity = r_velocity;
        _angle = angle;
        _aVelocity = a_velocity;

        _place();
    }

    /// <summary>
    /// A fish that is not ready holds its place, as while the scene is frozen for a change.
    /// </summary>
    public void ChangeReadyState(bool ready)
    {
        _ready = ready;
    }

    public void Dead()
    {
        _dead = true;
    }

    void Update()
    {
        if (!_ready || _dead)
        {
            return;
        }

        _percent += speed * Time.deltaTime;
        if (_moveType != 0)
        {
            _radius += _rVelocity * Time.deltaTime;
            _angle += _aVelocity * Time.deltaTime;
        }

        // The end of the path is the end of the fish; Spawner drops it from the scene.
        if (_percent >= 1f)
        {
            _dead = true;
            Spawner.instance.FishDied(gameObject);
            return;
        }

        _place();
    }

    /// <summary>
    /// Only a fish still swimming counts, so a dying fish does not start a new lock choice.
    /// </summary>
    void OnBecameInvisible()
    {
        if (!_dead)
        {
            Spawner.instance.FishOutScreen(gameObject);
        }
    }

    private void _place()
    {
        Vector3 pos = _pointAt(_percent);
        // The heading is taken a little further on, so the fish faces the way it swims.
        Vector3 dir = _pointAt(_percent + 0.01f) - pos;

        if (_moveType != 0)
        {
            pos += new Vector3(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad), 0f) * _radius;
        }
        _thisTransform.localPosition = pos;

        float z = Vector3.Angle(Vector3.right, dir);
        if (dir.y < 0)
        {
            z = -z;
        }
        _thisTransform.localEulerAngles = new Vector3(0f, 0f, z);
    }

    /// <summary>
    /// The path points are the control points of a Bezier curve, so the fish passes through the
    /// first and last points and bends toward the ones between.
    /// </summary>
    private Vector3 _pointAt(float t)
    {
        int count = _points.Count;
        for (int i = 0; i < count; ++i)
        {
            _curve[i] = _points[i];
        }
        for (int n = count - 1; n > 0; --n)
        {
            for (int i = 0; i < n; ++i)
            {
                _curve[i] = _curve[i] + (_curve[i + 1] - _curve[i]) * t;
            }
        }
        return _curve[0];
    }
}
