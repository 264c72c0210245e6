/*
 * Drives one enemy ship: it flies in along a shared path to its slot, fires three-bullet spreads,
 * and takes damage from player bullets and rockets. Both kill routes go through EnemyDie, which is
 * guarded to run once and then drops loot, awards score, refreshes the display, destroys the ship
 * and lowers the manager's enemy count before the win check. When the manager flags a win, Update
 * clears any surviving ship with an explosion and no score.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnemyShip : MonoBehaviour
{
    public GameObject DanEnemy;
    public GameObject StarDiem;
    public int Row;
    public int Col;
    public int healthEnemy;
    public GameObject ExplosionEnemy;
    public int ScoreValue;
    public static EnemyShip Ins;
    public List<GameObject> itemVatPhamDan;
    /// <summary>
    /// Set by EnemyDie on its first run and never cleared.
    /// </summary>
    private bool isDead;
    private void Aweak()
    {
        Ins = this;
    }
    /// <summary>
    /// Snaps the ship to the first point of the path at pathindex in VPath, follows that path over
    /// duration seconds as a Catmull-Rom curve, then tweens to enPost in one second.
    /// </summary>
    public void DiChuyen(Vector3 enPost, int pathindex, float duration) {
        transform.position = ManagerController.Instance.VPath[pathindex][0];
        transform.DOPath(ManagerController.Instance.VPath[pathindex], duration, PathType.CatmullRom, PathMode.Full3D, 1)
            .OnComplete(() => {
                transform.DOMove(enPost, 1);
            });

    }
    // Update is called once per frame
    void Update()
    {
        if (ManagerController.Instance.isShowWin)
        {
            // Removal on win gives no score and skips EnemyDie, so SumEmeny is not lowered here.
            ExplosionEnemy.Spawn(transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
    public void SpawnDanEnemy()
    {
        
        DanEnemy.Spawn(transform.position, transform.rotation);
        DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0.4f, 1f, 1f), 3f, 0f)));
        DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-0.4f, 1f, 1f), 3f, 0f)));
        
    }
    public void SpawnItemVatPham()
    {
        // ranNum runs from 0 to 199. The item and star checks are separate, so a roll of 10 gives
        // item 0 plus one falling star, while 50 and 100 to 160 give nothing.
        int ranNum = Random.Range(0,200);
        if(ranNum == 10)
        {
            Instantiate(itemVatPhamDan[0], transform.position, Quaternion.identity);
        }
        if (ranNum == 9)
        {
            Instantiate(itemVatPhamDan[1], transform.position, Quaternion.identity);
        }
        if (ranNum == 11)
        {
            Instantiate(itemVatPhamDan[2], transform.position, Quaternion.identity);
        }
        if (ranNum > 16 && ranNum<20)
        {
            Instantiate(itemVatPhamDan[3], transform.position, Quaternion.identity);
        }
        if (ranNum < 50)
        {
            StarDiem.Spawn(transform.position, transform.rotation).GetComponent<StarDiem>()._Starroi = Vector3.down;
            
        }
        if (ranNum > 50 && ranNum < 100)
        {
            StarDiem.Spawn(transform.position + new Vector3(-0.4f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0.1f, 1f, 1f), 2f, 0f))).GetComponent<StarDiem>()._Starroi = new Vector3(0.2f,-1,0);
            StarDiem.Spawn(transform.position + new Vector3(0.4f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-0.1f, 1f, 1f), 2f, 0f))).GetComponent<StarDiem>()._Starroi = new Vector3(-0.2f, -1, 0);
        }
        // A roll of 161 to 199 drops three stars: the two angled ones plus one falling straight
        // down.
        if (ranNum > 160)
        {
            StarDiem.Spawn(transform.position + new Vector3(-0.4f, 0), Quaternion.LookRotation( Vector3.RotateTowards(transform.position, new Vector3(0.1f, 1f, 1f), 2f, 0f))).GetComponent<StarDiem>()._Starroi = new Vector3(0.2f, -1, 0);
            StarDiem.Spawn(transform.position + new Vector3(0.4f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-0.1f, 1f, 1f), 2f, 0f))).GetComponent<StarDiem>()._Starroi = new Vector3(-0.2f, -1, 0);
            StarDiem.Spawn(transform.position, Quaternion.identity).GetComponent<StarDiem>()._Starroi = Vector3.down;
        }
        
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "DanPlayer")
        {
            ManagerController.Instance.ExplosionDan.Spawn(transform.position, transform.rotation);
            other.gameObject.Recycle();
            // Damage is only subtracted while health is positive, and the ship dies once it is
            // zero or below; for example, 3 health hit by a scoreDan of 5 ends at -2 and dies.
            if(healthEnemy > 0)
            {
                healthEnemy -= other.GetComponent<DanControler>().scoreDan;
            }
            if(healthEnemy <= 0)
            {
                EnemyDie();
            }

        }
        // A rocket kills outright, whatever health remains.
        if (other.gameObject.tag == "Rocket")
        {
            other.gameObject.Recycle();
            EnemyDie();
        }

    }
    private void EnemyDie()
    {
        // A second bullet or rocket in the same frame finds the ship already dead.
        if (isDead)
        {
            return;
        }
        isDead = true;
        SpawnItemVatPham();
        ExplosionEnemy.Spawn(transform.position, transform.rotation);
        // Score is added before ShowDiem, so the refresh includes it; Destroy only takes effect at
        // the end of the frame, so the lines after it still run.
        PlayerControler.Ins.ScorePlayer += ScoreValue;
        healthBar.Instance.ShowDiem();
        Destroy(gameObject);
        ManagerController.Instance.SumEmeny--;
        ManagerController.Instance.ShowWin();
    }
}
