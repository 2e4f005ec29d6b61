/*
 * Drives one song button in a shop list. A locked song needs Magija.LckInt video ads before it
 * unlocks, and the unlock is saved in PlayerPrefs under "song" plus the id. Picking an unlocked
 * song stores its id as SongPlayingId, unless the button comes from the link list, and hides the
 * shop canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour {
    
    public int id;
    
    public Text SongText;
    
    public Text ArtistText;
    
    public GameObject LockUnlockImage;
    
    public Color LockedColor;
    
    public Image logoimage;
    
    bool unlocked;

    GameObject SongShopCanvas;
    
    int counter;

    public Text counterText;

    public bool isthisFromLinkList;

    public void PickAsong(){
        
        if (unlocked == false)
        {
            

            if (AdsManager.Instance.IsVideoAdReady() && Magija.AdOn) {
                
                AdsManager.Instance.ShowVideoAd();
                // The counter goes up when an ad starts, not when it finishes. It lives only on
                // this button instance and is never saved, so progress toward an unlock is lost
                // when the button is recreated.
                counter++;
                
                // With LckInt 3, the third ad shown unlocks the song and selects it.
                if (counter >= Magija.LckInt) {
                    
                    PlayerPrefs.SetInt("song" + id, 1);
                    unlocked = true;
                    if (isthisFromLinkList == false) {
                        PlayerPrefs.SetInt("SongPlayingId", id);
                    }
                    Unlock();
                }
            }

        }
        else
        {
            
            if (isthisFromLinkList == false) {
                PlayerPrefs.SetInt("SongPlayingId", id);
            }
            SongShopCanvas = GameObject.Find("SongShopCanvas");
            SongShopCanvas.SetActive( false );
        }
    }

    void Unlock(){
        logoimage.color= LockedColor;
        
        LockUnlockImage.SetActive(false);
    }
    
    void Start () {
        // Song 0 is always unlocked, and that unlock is saved.
        if (id == 0) {
            PlayerPrefs.SetInt("song" + id, 1);
            unlocked = true;
            Unlock();
        }
        if (PlayerPrefs.GetInt("song" + id) == 1)
        {
            unlocked = true;
            Unlock();
        }
        else
        {
            unlocked = false;
        }
    }

    void Update(){
        // Shows how many ads remain, for example LckInt 3 with counter 1 shows 2. The text is
        // blank when one ad is enough or the song is unlocked.
        if (Magija.LckInt > 1 && counter != Magija.LckInt && unlocked == false) {
            counterText.text = "" + (Magija.LckInt - counter);
        } else {
            counterText.text = " ";
        }
        
    }
}
