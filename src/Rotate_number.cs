/*
 * A tappable digit wheel for the chest lock: each tap advances number through 0 to 9 and wraps,
 * and Update animates a 36 degree turn about the X axis.
 */
using UnityEngine;

public class Rotate_number : MonoBehaviour {
    public bool rotate;
    float rotate_time;
    public int number;
    // Use this for initialization
    void Start() {
        number = 0;
    }

    // Update is called once per frame
    void Update() {
        try {
            if (rotate) {
                float _time = Time.realtimeSinceStartup - rotate_time;
                // The blend factor is 16 times the elapsed time squared, so the turn eases in and
                // reaches its end at 0.25 s; moving to 3 turns from 72 to 108 degrees, and
                // wrapping to 0 turns from -36 to 0.
                transform.rotation = Quaternion.Euler(new Vector3(Mathf.Lerp((number - 1) * 36, number * 36, _time * _time * 16), 180, 0));

                if (_time > 0.25f) {
                    rotate = false;
                }
            }
        }
        catch (System.Exception ex) {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }
    void OnMouseUpAsButton() {
        try {
            // Taps during a turn are ignored, so number never moves ahead of the angle shown.
            if (!rotate) {
                number++;
                number = number % 10;
                rotation();
            }
        }
        catch (System.Exception ex) {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }

    void rotation() {
        rotate_time = Time.realtimeSinceStartup;
        rotate = true;
    }
}
