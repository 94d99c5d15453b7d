using System.Collections.Generic;
using UnityEngine;

public class CampaignManager : MonoBehaviour
{
    private List<CampaignLevel> campaignLevels = new List<CampaignLevel>();

    static CampaignManager instance = null;
    public static CampaignManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            //don't want another instance of CampaignManager if it already exists, destroy this game object
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        InitializeCampaign();

        DontDestroyOnLoad(this.gameObject);
    }

    private void InitializeCampaign()
    {
        // One level per pirate: more words needed and a little more time each level, fewer skips every sixth
        for (int i = 0; i < PirateDatabase.Instance.GetLevelCount(); i++)
        {
            CampaignLevel level = new CampaignLevel();
            level.wordsRequiredToCompleteLevel = 3 + i;
            level.timeLimit = 30 + 2 * i;
            level.numberOfSkipsAllowed = 5 - i / 6;

            campaignLevels.Add(level);
        }
    }

    public CampaignLevel GetCampaignLevel(int index)
    {
        return campaignLevels[index];
    }

    public CampaignLevel GetCurrentCampaignLevel()
    {
        return GetCampaignLevel(Profile.Instance.GetCurrentPirate());
    }
}
