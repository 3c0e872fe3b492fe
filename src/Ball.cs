/*
 * Keeps a ball's state flags: golfReady turns on one second after Start, dragged turns on 1.4
 * seconds after a left mouse release, and a set fade flag fades the sprite; trigger tags dim it on
 * a Goal or hide it on Water.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public bool dragged, golfReady, speedChanger, fade;
    public float extraForce = 35f;
    float t;

    // Start is called before the first frame update
    void Start()
    {
        dragged = false;
        golfReady = false;
        speedChanger = true;
        Invoke("Ready", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (fade)
        {
            t += Time.deltaTime;
            // Alpha is 1 - t, so the sprite is fully clear one second after fading starts; t =
            // 0.25 gives 0.75.
            GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1 - t);
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Each release schedules its own Stop, so quick repeated releases queue several calls.
            Invoke("Stop", 1.4f);
        }
    }

    void OnCollisionEnter2D()
    {
    }

    void OnTriggerStay2D(Collider2D hit)
    {
        if (hit.tag.Contains("Goal"))
        {
            GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
        }

        if (hit.tag.Contains("Water"))
        {
            gameObject.SetActive(false);
            SoundController._sound.water.Play();
        }
    }

    void Stop()
    {
        dragged = true;
    }

    void Ready()
    {
        golfReady = true;
    }
}
