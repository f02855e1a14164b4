/*
 * Runs a timed four-step start countdown on this object's renderer. Nothing moves until star is
 * true; then FixedUpdate advances the timer a, and the number1 to number4 flags pass control from
 * one step to the next. Each step swaps the main texture, plays a clip at the saved master volume,
 * and resets the scale to sc so the object shrinks again. The last step sets startcarcontrol and
 * displayinfo to 1 in PlayerPrefs. One interval later the object destroys itself.
 */
using UnityEngine;

[System.Serializable]
public partial class Countdown : MonoBehaviour {
    /// <summary>
    /// Needs at least five textures: Start shows index 4, and the steps show indices 0 to 3 in
    /// order.
    /// </summary>
    public Texture[] countdown;
    public AudioClip sound123;
    public AudioClip soundgo;
    public AudioClip gogo;
    public bool star;
    /// <summary>
    /// Rises by 2 per second and is zeroed at each step, so with tim at 2 each step lasts about one
    /// second.
    /// </summary>
    public float a;
    public float factor;
    public bool number1;
    public bool number2;
    public bool number3;
    public bool number4;
    public Vector3 sc;
    public float tim;

    public Countdown() {
        this.factor = 0.01f;
        this.number1 = true;
        this.number2 = true;
        this.number3 = true;
        this.number4 = true;
        this.sc = new Vector3(1.5f, 1.5f, 1.5f);
        this.tim = 2f;
    }

    public virtual void Start() {
        PlayerPrefs.SetInt("startcarcontrol", 0);
        this.renderer.material.SetTexture("_MainTex", countdown[4]);
    }
    
    public virtual void FixedUpdate() {
        if (this.star) {
            this.@object();
            this.a = this.a + 2 * Time.deltaTime;
            // All four flags start true, so this block fires first and leaves only number2 set.
            // Zeroing a makes the later checks fail in this call, so only one step fires per call.
            if (this.a > this.tim && this.number1) {
                AudioSource.PlayClipAtPoint(this.sound123, transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
                this.scaleobject();
                this.a = 0;
                this.number1 = false;
                this.number2 = true;
                this.number3 = false;
                this.number4 = false;
                this.renderer.material.SetTexture("_MainTex", this.countdown[0]);
            }
            if (this.a > this.tim) {
                if (this.number2) {
                    AudioSource.PlayClipAtPoint(this.sound123, transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
                    this.scaleobject();
                    this.a = 0;
                    this.number1 = false;
                    this.number2 = false;
                    this.number3 = true;
                    this.number4 = false;
                    this.renderer.material.SetTexture("_MainTex", this.countdown[1]);
                }
                // Runs whenever the outer check passed. That includes the call where number2
                // fires, which trims the fresh sc scale once, and the call that ends in Destroy.
                Vector3 scale = transform.localScale;
                scale.x = transform.localScale.x - Time.deltaTime;
                scale.y = transform.localScale.y - Time.deltaTime;
                scale.z = transform.localScale.z - Time.deltaTime;
                transform.localScale = scale;
            }
            if (this.a > this.tim) {
                if (this.number3) {
                    AudioSource.PlayClipAtPoint(this.sound123, transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
                    this.scaleobject();
                    this.a = 0;
                    this.number1 = false;
                    this.number2 = false;
                    this.number3 = false;
                    this.number4 = true;
                    this.renderer.material.SetTexture("_MainTex", this.countdown[2]);
                }
                Vector3 scale = transform.localScale;
                scale.x = transform.localScale.x - Time.deltaTime;
                scale.y = transform.localScale.y - Time.deltaTime;
                scale.z = transform.localScale.z - Time.deltaTime;
                transform.localScale = scale;
            }
            if (this.a > this.tim && this.number4) {
                AudioSource.PlayClipAtPoint(this.soundgo, transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
                AudioSource.PlayClipAtPoint(this.gogo, transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
                this.scaleobject();
                this.a = 0;
                this.number4 = false;
                // Stays 0 from Start until this point.
                PlayerPrefs.SetInt("startcarcontrol", 1);
                this.renderer.material.SetTexture("_MainTex", this.countdown[3]);
                PlayerPrefs.SetInt("displayinfo", 1);
            }
            // Can pass only once every flag is false, one interval after the last texture.
            if (this.a > this.tim) {
                Destroy(this.gameObject);
            }
        }
    }

    public virtual void scaleobject() {
        transform.localScale = this.sc;
    }
    
    /// <summary>
    /// Shrinks each axis by the time step while x is above 0.5. Starting from sc at 1.5, that takes
    /// about one second.
    /// </summary>
    public virtual void @object() {
        if (transform.localScale.x > 0.5) {
            Vector3 scale = transform.localScale;
            scale.x = transform.localScale.x - Time.deltaTime;
            scale.y = transform.localScale.y - Time.deltaTime;
            scale.z = transform.localScale.z - Time.deltaTime;
            transform.localScale = scale;
        }
    }
}
