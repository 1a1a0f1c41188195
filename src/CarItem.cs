/*
 * Moves a car sprite along waypoints taken from the Road child's children, in child order, in a
 * DOTween sequence set to loop endlessly. On the way out it mirrors the car and swaps in a random
 * sprite, and it unmirrors the car before the last leg back to the start.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CarItem : MonoBehaviour {

    List<Vector2> roadPos;
    Transform carTransfrom;
    SpriteRenderer carspriteRenderer;
    public Sprite[] carSpriteReaderArray;
	// Use this for initialization
	void Start () {
        roadPos = new List<Vector2>();
        foreach (Transform item in transform.Find("Road"))
        {
            roadPos.Add(item.position);
        }
        carTransfrom = transform.Find("Car");
        carspriteRenderer = carTransfrom.GetComponent<SpriteRenderer>();
        PlayAction();
    }
    void PlayAction()
    {
        // Integer Random.Range excludes its max, so this is 2 to 5 s. The intervals read the value
        // when they are appended, so all three pauses share it.
        float delayTime = Random.Range(2,6);
        Sequence mySequence = DOTween.Sequence();
        // Uses waypoints 0 to 5, so Road needs at least six children, and the sprite pick of 0 to
        // 4 needs at least five sprites.
        mySequence.Append(carTransfrom.DOMove(roadPos[1], 5f))
            .AppendInterval(delayTime).Append(carTransfrom.DOMove(roadPos[2], 8f)).AppendCallback(delegate ()
        {
            carspriteRenderer.flipX = true;
            var index = Random.Range(0, 5);
            carspriteRenderer.sprite = carSpriteReaderArray[index];
            delayTime = Random.Range(2f, 10f);
        }).Append(carTransfrom.DOMove(roadPos[3], 5f)).AppendInterval(delayTime).Append(carTransfrom.DOMove(roadPos[4], 5f))
            .AppendInterval(delayTime).Append(carTransfrom.DOMove(roadPos[5], 8f)).AppendCallback(delegate ()
        {
            carTransfrom.GetComponent<SpriteRenderer>().flipX = false;
            delayTime = Random.Range(2f, 5f);
        }).Append(carTransfrom.DOMove(roadPos[0], 5f));
        mySequence.SetAutoKill(false);
        mySequence.PlayForward();
        mySequence.SetLoops(-1);
    }
}
