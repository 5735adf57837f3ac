/*
 * Holds one NPC's vaccination flag and spawns a replacement character at that NPC's position,
 * taking the prefab from the NpcController on the same object.
 */
using UnityEngine;

public class NpcVacine
{
    public bool vacinated;
    public Transform npcTransform;
    public NpcVacine(Transform npcTransform)
    {
        this.npcTransform = npcTransform;
    }

    public void CreateNewCharacter(int npcType)
    {
        // Skips spawning once the NPC object is gone, since destroyed Unity objects test false.
        if (npcTransform)
        {
            var npc = npcTransform.GetComponent<NpcController>();
            // 0 spawns npc1Prefab, 2 spawns kennyPrefab, and 1 or any other value spawns
            // npc2Prefab, all unrotated.
            switch (npcType)
            {
                case 0:
                    Object.Instantiate(npc.npc1Prefab, npcTransform.position, Quaternion.identity);
                    break;
                case 1:
                    Object.Instantiate(npc.npc2Prefab, npcTransform.position, Quaternion.identity);
                    break;
                case 2:
                    Object.Instantiate(npc.kennyPrefab, npcTransform.position, Quaternion.identity);
                    break;
                default:
                    Object.Instantiate(npc.npc2Prefab, npcTransform.position, Quaternion.identity);
                    break;
            }
        }
    }
}
