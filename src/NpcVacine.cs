using UnityEngine;

public class NpcVacine
{
    public bool vacinated;
    public Transform npcTransform;
    public NpcVacine(Transform npcTransform)
    {
        this.npcTransform = npcTransform;
    }

    /// <summary>
    /// Spawns a replacement at this NPC's position with no rotation; 0, 1 and 2 choose a prefab,
    /// other values fall back to npc2Prefab.
    /// </summary>
    public void CreateNewCharacter(int npcType)
    {
        if (npcTransform)
        {
            float positionX = npcTransform.position.x;
            float positionY = npcTransform.position.y;
            float positionZ = npcTransform.position.z;
            var npc = npcTransform.GetComponent<NpcController>();
            switch (npcType)
            {
                case 0:
                    Object.Instantiate(npc.npc1Prefab, new Vector3(positionX, positionY, positionZ), Quaternion.identity);
                    break;
                case 1:
                    Object.Instantiate(npc.npc2Prefab, new Vector3(positionX, positionY, positionZ), Quaternion.identity);
                    break;
                case 2:
                    Object.Instantiate(npc.kennyPrefab, new Vector3(positionX, positionY, positionZ), Quaternion.identity);
                    break;
                default:
                    Object.Instantiate(npc.npc2Prefab, new Vector3(positionX, positionY, positionZ), Quaternion.identity);
                    break;
            }
        }
    }
}
