/*
 * Serializable request body carrying level, experience, yugan and coin values.
 */
using UnityEngine;

[System.Serializable]
public class EditDataC2S
{
    public int level;
    public int experience;
    public double yugan;
    public int coin;
}
