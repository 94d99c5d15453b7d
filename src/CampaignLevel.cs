/*
 * Serializable settings for one campaign level: word target, time limit, skips.
 */
using System;

[Serializable]
public class CampaignLevel
{
    public int wordsRequiredToCompleteLevel;
    public int timeLimit;
    public int numberOfSkipsAllowed;
}
