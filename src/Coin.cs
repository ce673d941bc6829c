/*
 * Collectible coin. When a ball touches it, it destroys its row object, plays haptic feedback and
 * a sound, and credits one coin, either at once or when a flying animation ends. A static counter
 * tracks live coins, raised in Start and lowered in OnDestroy.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    private RowObject rowObject;

    public static int currentCoinCount = 0;
	void Start () {
        rowObject = GetComponent<RowObject>();
        currentCoinCount++;
	}
	
    void OnTriggerEnter2D(Collider2D coll) {
        if(coll.transform.parent.tag == "Ball") {
           
            // With Set_TrailEffect at 0 the credit is deferred: the spawned BezierTween adds the
            // coin when its flight finishes. Otherwise the coin is added right away and a floating
            // +1 is spawned.
            if (GameData.Set_TrailEffect == 0)
            {
                CustomHaptic.instance.Trigger_Light();
                rowObject.DestroySelf();
                SoundsManager.instance.PlayCoinAudio();                
                Instantiate_CoinBezier();
            }
            else
            {
                GameData.coinCount++;
                NGUI_Manager._instance.CoinUpdate();      
                CustomHaptic.instance.Trigger_Light();      
                InstantiatePlusOneText();
                rowObject.DestroySelf();
                SoundsManager.instance.PlayCoinAudio();
                
            }
            
           
        }
    }

    private void Instantiate_CoinBezier()
    {
        GameObject MenuButton = (GameObject)Instantiate(NGUI_Manager._instance._3d.coin_Bezier.gameObject, transform.position, Quaternion.identity);

        BezierTween theTween = MenuButton.GetComponent<BezierTween>();

        // Only startPos is set here, so the flight ends at the targetPos stored on the prefab.
        theTween.startPos = transform.position;

        theTween.StartTween();
    }

    private void InstantiateDestroyParticle()
    {
        GameObject particleObject = (GameObject)Instantiate(NGUI_Manager._instance._3d.coinParticle.gameObject, transform.position, Quaternion.identity);
    }

	void OnDestroy () {
        currentCoinCount--;
	}

    private void InstantiatePlusOneText()
    {
        GameObject coin = (GameObject)Instantiate(Resources.Load("CoinPlus1"), transform.position, Quaternion.identity);
    }
}
