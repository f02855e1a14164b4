/*
 * Turns this object toward target each LateUpdate, either easing with Slerp or snapping with
 * LookAt. It also freezes any Rigidbody rotation at Start.
 */
using UnityEngine;

[System.Serializable]
public partial class SmoothLookAt : MonoBehaviour {
    public Transform target;
    public float damping;
    public bool smooth;

    public SmoothLookAt() {
        this.damping = 6f;
        this.smooth = true;
    }

    public virtual void LateUpdate() {
        if (this.target) {
            if (this.smooth) {
                var rotation = Quaternion.LookRotation(this.target.position - gameObject.transform.position);
                // Covers deltaTime × damping of the remaining angle each frame. At 60 frames per
                // second and damping 6, that is a tenth.
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, rotation, Time.deltaTime * this.damping);
            } else {
                gameObject.transform.LookAt(this.target);
            }
        }
    }
    
    public virtual void Start() {
        if (GetComponent<Rigidbody>()) {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
