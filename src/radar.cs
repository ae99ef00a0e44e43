/*
 * Draws tiny blip textures near the screen edges for Enemy-tagged objects that are not visible,
 * whenever radarToggle is on. ExecuteInEditMode makes OnGUI run in the editor too.
 * DrawBlipsForAsteroids finds each Enemy object and hands every one without a visible renderer to
 * DrawBlip. DrawBlip skips objects over 30 units away and puts the blip on a side edge when the x
 * offset exceeds 12.5, otherwise on the top or bottom edge when the z offset exceeds 9.3.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class radar : MonoBehaviour
{
    public Texture blipTexture;
    public float mapScaleX;
    public float mapScaleY;
    public bool radarToggle;
    private Vector2 mapCenter;

    public radar()
    {
        this.mapScaleX = 12;
        this.mapScaleY = 8.5f;
        // The center is fixed from the screen size at construction.
        this.mapCenter = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
    }

    public virtual void OnGUI()
    {
        if (this.radarToggle)
            DrawBlipsForAsteroids();
    }

    public virtual void DrawBlipsForAsteroids()
    {
        GameObject[] asteroidBelt = null;
            
        asteroidBelt = GameObject.FindGameObjectsWithTag("Enemy");
        
        foreach (GameObject asteroid in asteroidBelt)
            if (!asteroid.renderer.isVisible)
                DrawBlip(asteroid, blipTexture);
    }

    public virtual void DrawBlip(object asteroid, object aTexture)
    {
        var radarPosition = this.transform.position;
        GameObject asteroidObject = asteroid as GameObject;
        // A non-GameObject argument falls back to the radar's own position, giving zero distance
        // and zero offsets, so nothing is drawn.
        var objectPosition = asteroidObject != null ? asteroidObject.transform.position : this.transform.position;
        var distanceFromObject = Vector3.Distance(radarPosition, objectPosition);
        if (distanceFromObject <= (30))
        {
            float deltaX = radarPosition.x - objectPosition.x;
            float deltaZ = radarPosition.z - objectPosition.z;
            float blipX;
            float blipY;
            // The sign of the offset picks the edge: an enemy with smaller x than the radar goes
            // to the left edge, 20 pixels in.
            if (deltaX > (0))
                blipX = 20;
            else
                blipX = Screen.width - 20;

            // GUI y grows downward, so a positive deltaZ puts the blip 20 pixels above the bottom.
            if (deltaZ > (0))
                blipY = Screen.height - 20;
            else
                blipY = 20;

                // The angle, shifted by 270 degrees and the radar's yaw, gives the offset's
                // direction relative to the radar's heading.
                var angleToObject = (Mathf.Atan2(deltaX, deltaZ) * 180 / Mathf.PI) - 270 - this.transform.eulerAngles.y;
                var mapPosX = distanceFromObject * Mathf.Cos((angleToObject * Mathf.PI) / 180);
                var mapPosY = distanceFromObject * Mathf.Sin((angleToObject * Mathf.PI) / 180);
                mapPosX *= this.mapScaleX;
                mapPosY *= this.mapScaleY;
                
                // For example, deltaX = -15 fails the -12.5 test, so the blip sits on the right
                // edge at mapCenter.y plus the scaled offset.
                if ((deltaX > 12.5f) || !(deltaX >= -12.5f))
                {
                    GUI.DrawTexture(new Rect(blipX, this.mapCenter.y + mapPosY, 2, 2), (Texture)aTexture);
                }
                else if ((deltaZ > 9.3f) || !(deltaZ >= -9.3f))
                {
                    GUI.DrawTexture(new Rect(this.mapCenter.x + mapPosX, blipY, 2, 2), (Texture)aTexture);
                }
        }
    }

}
