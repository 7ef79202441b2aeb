/*
 * At startup, stretches this object's sprite horizontally to span the main orthographic camera's
 * visible width, with vertical scale fixed at 4.
 */
using System;
using UnityEngine;

[Serializable]
public class FitToScreenSize : MonoBehaviour
{
    public FitToScreenSize()
    {
    }

    public virtual void Start()
    {
        SpriteRenderer target = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        if (target == null) return;
        transform.localScale = new Vector3(1, 4, 1);
        float width = target.sprite.bounds.size.x;
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;
        var local = transform.localScale;
        // With orthographicSize 5 on 1920x1080, the view is 10 units high and about 17.78 wide, so
        // a sprite 2 units wide gets an x scale of about 8.89.
        local.x = worldScreenWidth / width;
        transform.localScale = local;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
