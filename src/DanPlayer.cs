/*
 * Fires the player's bullets five times a second while the object is enabled and no win is shown.
 * The player's current id picks the prefab from dan, and the player's status sets the pattern: one
 * shot at status 1 or less, two at 2, three at 3 and four at 4 or more. Offsets are subtracted
 * from the firing point, so an offset of -0.2 in x puts a shot 0.2 to the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanPlayer : MonoBehaviour {
	public List<GameObject> dan;
	int idDan;

	void OnEnable() {
		// A start delay of 0 fires at once on enable. Cancelling in OnDisable keeps a single
		// repeat running, since a second repeat after re-enabling would double the fire rate.
		InvokeRepeating("SpawnDan",0,0.2f);
	}
	void OnDisable()
	{
		CancelInvoke("SpawnDan");
	}
	void SpawnDan()
	{
		if (!ManagerController.Instance.isShowWin) {
			// The bullet type is picked by index in dan, so the list needs an entry for
			// every id; ids 0, 1 and 2 are used below.
			idDan=PlayerControler.Ins.id;
			// A status of 0 or less fires the same single shot as status 1.
			if (PlayerControler.Ins.status<=1) {
			dan[idDan].Spawn (transform.position,transform.rotation);
			}
			else if(PlayerControler.Ins.status==2) {
			// At status 2 all three ids fire the same pair: from x = 1 the shots start at 0.8 and
			// 1.2. An id outside 0 to 2 fires nothing in this branch or in the branches below.
			if(idDan==1)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),transform.rotation);
				}
			else if(idDan==2)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),transform.rotation);
				}
			else if(idDan==0)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),transform.rotation);
				}
			}
			else if(PlayerControler.Ins.status==3)
			{
				if(idDan==1)
				{
				// The side shots head along (0.2,1,1) and (-0.2,1,1), while the middle shot keeps
				// the gun's rotation.
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0.2f,1f,1f),3,0)));
				dan[idDan].Spawn (transform.position,transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-0.2f,1f,1f),3,0)));
				}
				else if(idDan==2)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),transform.rotation);
				// Subtracting (0,-0.3,0) places the middle shot 0.3 ahead of the two side shots,
				// and all three fly straight.
				dan[idDan].Spawn (transform.position-new Vector3(0,-0.3f,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),transform.rotation);
				}
				else if(idDan==0)
				{
				// A smaller turn limit of 1.5 radians leaves the direction partly toward the
				// ship's own position, so these side shots spread less than with 3.
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0.4f,1f,1f),1.5f,0)));
				dan[idDan].Spawn (transform.position,transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-0.4f,1f,1f),1.5f,0)));
				}
			}
			else if(PlayerControler.Ins.status >=4)
			{
				// At status 4 or more, id 1 fires two straight inner shots at ±0.1 and two angled
				// outer shots at ±0.2.
				if(idDan==1)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0.3f,1f,1f),3,0)));
				dan[idDan].Spawn (transform.position-new Vector3(0.1f,0,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.1f,0,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-0.3f,1f,1f),3,0)));
				}
				else if(idDan==2)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.3f,0,0),transform.rotation);
				// The two inner shots start 0.3 ahead of the outer pair at ±0.3.
				dan[idDan].Spawn (transform.position-new Vector3(0.08f,-0.3f,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.08f,-0.3f,0),transform.rotation);
				dan[idDan].Spawn (transform.position-new Vector3(-0.3f,0,0),transform.rotation);
				}
				else if(idDan==0)
				{
				dan[idDan].Spawn (transform.position-new Vector3(0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0.4f,1f,1f),1.5f,0)));
				// The inner shots use a turn limit of 2, which lies between the outer pair's 1.5
				// and the 3 used by id 1.
				dan[idDan].Spawn (transform.position-new Vector3(0.1f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0.2f,1f,1f),2,0)));
				dan[idDan].Spawn (transform.position-new Vector3(-0.1f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-0.2f,1f,1f),2,0)));
				dan[idDan].Spawn (transform.position-new Vector3(-0.2f,0,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-0.4f,1f,1f),1.5f,0)));
				}
			}
		}
	
	}
}
