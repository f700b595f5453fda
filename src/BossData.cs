/*
 * Asset holding the list of Boss entries, created from the editor Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BossData", menuName = "FireUp ScritableObject/BossData", order = 4)]
public class BossData : ScriptableObject
{
    
    public Boss[] numberOfBoss;
}
