/*
 * Orbits this object around target with the mouse. Start seeds yaw and pitch from the current
 * rotation. Each LateUpdate adds scaled mouse deltas, clamps the pitch, and places the object
 * distance units from the target along that rotation.
 */
using UnityEngine;

[System.Serializable]
public partial class MouseOrbit : MonoBehaviour {
    public Transform target;
    public float distance;
    public float xSpeed;
    public float ySpeed;
    public int yMinLimit;
    public int yMaxLimit;
    private float x;
    private float y;

    public MouseOrbit() {
        this.distance = 10f;
        this.xSpeed = 250f;
        this.ySpeed = 120f;
        this.yMinLimit = -20;
        this.yMaxLimit = 80;
    }

    public virtual void Start() {
        var angles = transform.eulerAngles;
        this.x = angles.y;
        this.y = angles.x;
        // Freezing rotation keeps physics from turning the body against the orbit.
        if (GetComponent<Rigidbody>()) {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
    
    public virtual void LateUpdate() {
        if (this.target) {
            this.x += Input.GetAxis("Mouse X") * this.xSpeed * 0.02f;
            this.y -= Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
            this.y = ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);
            var rotation = Quaternion.Euler(this.y, this.x, 0);
            // Rotating (0, 0, -distance) puts the object behind the target, facing it.
            var position = rotation * new Vector3(0.0f, 0.0f, -this.distance) + this.target.position;
            transform.rotation = rotation;
            transform.position = position;
        }
    }
    
    public static float ClampAngle(float angle, float min, float max) {
        // Wraps by only one turn before clamping. For example, -370 becomes -10, which lies inside
        // the default -20 to 80 range.
        if (angle < -360) {
            angle += 360;
        }
        if (angle > 360) {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
