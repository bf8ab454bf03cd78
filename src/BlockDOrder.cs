/*
 * Asset holding the BlockD list that BlockCreator both draws spawns from and searches by title
 * when loading.
 */
using SubjectNerd.Utilities;
using UnityEngine;

[CreateAssetMenu(menuName = "BlockD_Order")]

public class BlockDOrder : ScriptableObject
{
    [Reorderable]
    public  BlockD[] order;
}
