/*
 * One milestone's image, next-milestone marker and two number labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareViewInviteProgressIcon
{
    public Image icon;
    public GameObject currentSignal;
    public Text num01;
    public Text num02;
}
