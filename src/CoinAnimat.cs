/*
 * Plays a pickup effect when a 2D trigger collider whose tag equals ObjTag enters. ObjTag must be
 * "coin", "fish" or "exp"; otherwise the contact is only logged. On a match, the coinEffect
 * animation restarts, the add-resource sound coroutine starts, and the entering object is
 * deactivated. If that throws, the catch block logs and repeats the same effect for any object
 * tagged with one of the three tags.
 */
using UnityEngine;

public class CoinAnimat : MonoBehaviour
{
    public Animator coinEffect;//资源可能还有其他动效
    public string ObjTag;

    private void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(ObjTag!= "coin" && ObjTag != "fish" && ObjTag != "exp")
        {
            Debug.Log("tag异常:"+ ObjTag);
            return;
        }

        if (!collision.CompareTag(ObjTag)) return;
        try
        {
            if (collision.CompareTag(ObjTag))
            {
                if (coinEffect != null)
                {
                    // Layer -1 with normalized time 0 restarts the clip from its start, even while
                    // it is playing.
                    coinEffect.Play("coinEffect",-1,0);
                }

                StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/ResAddEffect", 0f, false));
                // Deactivating the object consumes the pickup, so it cannot trigger again while
                // inactive.
                collision.gameObject.SetActive(false);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            Debug.Log("ObjTag:" + ObjTag + ">>collision:" + collision.tag);
            if (collision.CompareTag("coin") || collision.CompareTag("exp")|| collision.CompareTag("fish"))
            {
                if (coinEffect != null)
                {
                    coinEffect.Play("coinEffect", -1, 0);
                }
                StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/ResAddEffect", 0f, false));
                collision.gameObject.SetActive(false);
            }
        }
    }
}
