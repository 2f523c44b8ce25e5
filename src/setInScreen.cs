/*
 * Pins a sprite to an edge, corner or the centre of the view, or stretches it to fill the screen,
 * in world units. Awake chooses the camera, which is the main camera or the object named Camera in
 * some scenes. For an object named Text, Awake also sets the horizontal offset from the screen
 * aspect ratio. Because Awake runs before OnEnable, the camera is ready when each enable calls
 * setPos. setPos turns the screen corners into world points and places the object by
 * myOrientation, keeping its whole bounds inside the edge plus an offset.
 */
using UnityEngine;

public class setInScreen : MonoBehaviour
{

    public enum orientation
    {
        left,
        right,
        top,
        bottom,
        leftTop,
        leftBottom,
        rightTop,
        rightBottom,
        center,
        inBetween,
        fullScreen
    }

    public orientation myOrientation;

    /// <summary>
    /// posFromLeft and posFromBottom are fractions of screenWidth and screenHeight, and they are
    /// used only for inBetween.
    /// </summary>
    public float posFromLeft;
    public float posFromBottom;
    public float scaleX;
    public float scaleY;

    /// <summary>
    /// Used only by inBetween, where they are added to world-space screenMin, so they are
    /// world-unit spans.
    /// </summary>
    public float screenWidth;
    public float screenHeight;
    public float offsetX;
    public float offsetY;

    private Vector3 screenMin;
    private Vector3 screenMax;

    private float Aspect_ratio;

    Camera temp_camera;

    void Awake()
    {
        try
        {
            // The ratio is rounded to two places: 1920×1080 gives 1.78 and an offset of 0.35,
            // 1280×800 gives 1.6 and 0.33, and 1024×768 gives 1.33 and 0.3.
            Aspect_ratio = Screen.width * 1.0f / Screen.height;
            Aspect_ratio = (float)System.Math.Round(Aspect_ratio, 2);

            if (gameObject.name == "Text")
            {

                if (Aspect_ratio >= 1.74f)
                    offsetX = 0.35f;
                else if (Aspect_ratio >= 1.6f)
                    offsetX = 0.33f;
                else if (Aspect_ratio >= 1.50f)
                    offsetX = 0.31f;
                else
                    offsetX = 0.3f;

            }

            temp_camera = Camera.main;

            // In these scenes the object named Camera is used instead of Camera.main, so that
            // object must exist there.
            if ((Application.loadedLevelName == "Level_10"))
            {
                temp_camera = GameObject.Find("Camera").camera;
            }
            if (Application.loadedLevelName == "Photo_Story" || Application.loadedLevelName == "Photo_Story_End" || Application.loadedLevelName == "Video")
            {

                temp_camera = GameObject.Find("Camera").camera;
            }
        }
        catch (System.Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }

    /// <summary>
    /// Placement is redone every time the object is enabled, so a change in screen size shows up on
    /// the next enable.
    /// </summary>
    void OnEnable()
    {
        setPos();
    }

    public void setPos()
    {
        try
        {
            // These are half-extents of the renderer bounds. With the left edge at x -8.9 and a
            // half-width of 1, a left-pinned sprite with no offset lands at -7.9, its edge on the
            // border.
            float width = transform.renderer.bounds.center.x - transform.renderer.bounds.min.x;
            float height = transform.renderer.bounds.center.y - transform.renderer.bounds.min.y;

            // Screen corners (0, 0) and (width, height) give the visible world rectangle, and z is
            // then dropped to 0.
            screenMin = temp_camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
            screenMax = temp_camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

            screenMin = new Vector3(screenMin.x, screenMin.y, 0);
            screenMax = new Vector3(screenMax.x, screenMax.y, 0);

            // offsetX and offsetY are fractions of the visible span, turned into world units here
            // and left as fractions in the fields for the next enable. For example, 0.35 of a
            // 10-unit-wide view gives 3.5.
            float offsetX = this.offsetX * (screenMax.x - screenMin.x);
            float offsetY = this.offsetY * (screenMax.y - screenMin.y);
            // Edge cases fix the other axis at 0: left and right keep y 0, and top and bottom keep
            // x 0.
            if (myOrientation == orientation.center)
                transform.position = Vector3.zero;
            else if (myOrientation == orientation.left)
                transform.position = new Vector3(screenMin.x + width + offsetX, 0, 0);
            else if (myOrientation == orientation.right)
                transform.position = new Vector3(screenMax.x - width - offsetX, 0, 0);
            else if (myOrientation == orientation.top)
                transform.position = new Vector3(0, screenMax.y - height - offsetY, 0);
            else if (myOrientation == orientation.bottom)
                transform.position = new Vector3(0, screenMin.y + height + offsetY, 0);
            else if (myOrientation == orientation.leftTop)
                transform.position = new Vector3(screenMin.x + width + offsetX, screenMax.y - height - offsetY, 0);
            else if (myOrientation == orientation.leftBottom)
            {
                transform.position = new Vector3(screenMin.x + width + offsetX, screenMin.y + height + offsetY, 0);
                // Only an object named Back moves to z -1; every other left-bottom object stays at
                // z 0.
                if (gameObject.name == "Back")
                    transform.position = new Vector3(transform.position.x, transform.position.y, -1);
            }
            else if (myOrientation == orientation.rightTop)
                transform.position = new Vector3(screenMax.x - width - offsetX, screenMax.y - height - offsetY, 0);
            else if (myOrientation == orientation.rightBottom)
            {
                transform.position = new Vector3(screenMax.x - width - offsetX, screenMin.y + height + offsetY, 0);
                // In the right-bottom case, an object named msg goes to z -1 and Title or Text go
                // to z -2.
                if (gameObject.name == "msg")
                    transform.position = new Vector3(transform.position.x, transform.position.y, -1);
                if (gameObject.name == "Title" || gameObject.name == "Text")
                    transform.position = new Vector3(transform.position.x, transform.position.y, -2);
            }
            else if (myOrientation == orientation.inBetween)
            {
                // Only inBetween also sets scale, from scaleX and scaleY; the other orientations
                // leave localScale as it was.
                transform.position = new Vector3(screenMin.x + screenWidth * posFromLeft, screenMin.y + screenHeight * posFromBottom, 0);
                transform.localScale = new Vector3(scaleX, scaleY, 1);
            }
            else if (myOrientation == orientation.fullScreen)
            {
                transform.position = new Vector3(0, 0, 0);

                // Scale grows with the orthographic size and shrinks with the texture's pixel
                // size. With size 5, a 1000-pixel-tall texture gives 5 × 200 / 1000 = 1.0. At 16:9
                // a 1778-pixel-wide texture gives about 1.0 as well.
                float scaleHeight = temp_camera.orthographicSize * 200f / gameObject.GetComponent<SpriteRenderer>().sprite.texture.height;
                float scaleWidth = temp_camera.orthographicSize * 200f * (Screen.width * 1.0f / Screen.height) / gameObject.GetComponent<SpriteRenderer>().sprite.texture.width;

                transform.localScale = new Vector3(scaleWidth, scaleHeight, 1);

            }
        }
        catch (System.Exception e)
        {
            ExceptionReport.ShowAlert(e.ToString(), e.Message.ToString());
        }
    }

}
