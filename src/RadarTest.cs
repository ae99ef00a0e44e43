/*
 * Each frame, moves a 2D indicator to where a tracked object lies on screen, but only while that
 * object is off camera. The main camera's viewport position of the object is clamped to 0..1,
 * scaled to pixels and shifted so the screen center is the origin.
 */
using System;
using UnityEngine;

[Serializable]
public class RadarTest : MonoBehaviour
{
    public Camera camGUI;
    private Camera cam;
    private float halfScreenWidth;
    private float halfScreenHeight;
    public Transform testIndicator2D;
    public Transform allenemies;

    public RadarTest()
    {
        // Screen size is read once here, so these halves reflect the resolution at construction.
        this.halfScreenWidth = Screen.width / 2f;
        this.halfScreenHeight = Screen.height / 2f;
    }

    public virtual void Start()
    {
        this.cam = Camera.main;
    }

    public virtual void Update()
    {
        this.enemyRadar();
    }

    public virtual void enemyRadar()
    {
        if (this.allenemies != null)
        {
            var allenemiesRenderers = this.allenemies.GetComponentsInChildren<Renderer>();
            // Only the first child renderer decides whether the object counts as visible.
            var enemyRenderer = allenemiesRenderers[0];

            if (!enemyRenderer.isVisible)
            {
                Vector3 enemyLocation = this.cam.WorldToViewportPoint(this.allenemies.position);
                Vector3 screenLocation = new Vector3(Mathf.Clamp(enemyLocation.x, 0, 1), Mathf.Clamp(enemyLocation.y, 0, 1), (0));
                // For example, on a 1920x1080 screen the clamped point (1, 0.5) becomes (960, 0),
                // the right edge at mid height.
                Vector3 enemyScreenLocation = new Vector3(screenLocation.x * Screen.width - halfScreenWidth, screenLocation.y * Screen.height - halfScreenHeight, 0);
                this.testIndicator2D.localPosition = enemyScreenLocation;
            }
        }
    }

}
