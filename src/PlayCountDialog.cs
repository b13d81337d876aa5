/*
 * Shows one play-count row per game. The first UpdatePlayCount clones the template row for every
 * game under the template's parent, then destroys the template. Later calls only refresh those
 * rows, so the set of rows stays as first built. HideBanners and ShowBannersAnimate toggle the
 * shared parent and need that first call to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayCountDialog : MonoBehaviour
{
    public GameObject gameGroupTemplate;

    private List<GameObject> goList;
    private GameObject theParent;

    public void UpdatePlayCount()
    {
        List<GameInfo> allGameInfos = GameInfoList.Instance.GetAllInfos(false);
        if (this.goList != null)
        {
            foreach (GameObject go in this.goList)
            {
                go.GetComponent<PlayCountDialogGame>().UpdatePlayCount();
            }
        }
        else
        {
            this.goList = new List<GameObject>();
            foreach (GameInfo gameInfo in allGameInfos)
            {
                GameObject go = Instantiate(this.gameGroupTemplate);
                go.transform.SetParent(this.gameGroupTemplate.transform.parent, true);
                go.transform.localScale = Vector3.one;
                this.goList.Add(go);
                go.GetComponent<PlayCountDialogGame>().AssociateGameInfo(gameInfo);
            }
            this.theParent = this.gameGroupTemplate.transform.parent.gameObject;
            Destroy(this.gameGroupTemplate);
        }

        // Every update ends with the rows hidden; ShowBannersAnimate brings them back.
        this.theParent.SetActive(false);
    }

    public void HideBanners()
    {
        this.theParent.SetActive(false);
    }

    public void ShowBannersAnimate()
    {
        this.theParent.SetActive(true);
    }
}
