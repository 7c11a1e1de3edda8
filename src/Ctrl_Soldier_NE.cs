/*
 * Marks an artillery-gunner soldier dead with status 10 once the Ctrl_EnemyArtillery_NE on it or a
 * parent stops being live; other soldiers do nothing each frame.
 */
using UnityEngine;

public class Ctrl_Soldier_NE : MonoBehaviour
{
    public bool isLive;
    public bool isArtilleryGunner;
    public int soldierStatus;
    private Ctrl_EnemyArtillery_NE enemyArtillery;

	void Start ()
    {
        enemyArtillery = gameObject.GetComponentInParent<Ctrl_EnemyArtillery_NE>();
	}
	
	void Update ()
    {
	    if(isArtilleryGunner == false)
        {

        }
        else
        {
            if (isLive == true && enemyArtillery.isLive == false)
            {
                isLive = false;
                soldierStatus = 10;
            }
        }
	}
}
