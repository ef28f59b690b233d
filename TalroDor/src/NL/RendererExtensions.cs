using UnityEngine;

/// <summary>
/// Global namespace, so scripts see it through their UnityEngine types without a using.
/// </summary>
public static class RendererExtensions
{
    /// <summary>
    /// Whether any part of the renderer's bounds lies inside the orthographic camera's view
    /// rectangle (orthographicSize high above and below the camera, times aspect to the sides).
    /// </summary>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        if (renderer == null || camera == null)
            return false;
        Vector3 _center = camera.transform.position;
        float _halfHeight = camera.orthographicSize;
        float _halfWidth = _halfHeight * camera.aspect;
        Bounds _bounds = renderer.bounds;
        return _bounds.max.x >= _center.x - _halfWidth && _bounds.min.x <= _center.x + _halfWidth
            && _bounds.max.y >= _center.y - _halfHeight && _bounds.min.y <= _center.y + _halfHeight;
    }
}
