/*
 * Queues achievement progress and reports it to Social one operation at a time. AddProgress puts
 * operations on a list, and merges entries with the same id while no report is running.
 * StartReporting takes the head of the list, combines it with the cached IAchievement, and calls
 * Social.ReportProgress, whose callback reports the next item. Login authenticates, loads the
 * achievement cache, and then drains any queued operations. The isReporting flag keeps a second
 * chain from starting while one runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
public class GameCenterBase {
    public static Responce Response = new Responce("<b><color=red>GAMECENTER</color></b>.", true);

    static List<ReportOperation> operations = new List<ReportOperation>();
    static List<IAchievement> achievements = new List<IAchievement>();

    protected static bool isLogedIn = false;
    protected static bool isReporting = false;
    protected static bool isLoading = false;

    protected static void Login() {
        Social.localUser.Authenticate((bool success) => {
            Response.Log("Login() is " + success);
            if (success) {
                // Achievements load asynchronously, so reporting starts once the cached list is
                // filled.
                Social.LoadAchievements((IAchievement[] loaded) => {
                    LoadAchievments(loaded);
                    isLogedIn = true;
                    if (operations.Count > 0 && !isReporting)
                        StartReporting();
                });
            }
            else isLogedIn = false;
        });
    }

    /// <summary>
    /// The chain ends when the queue empties or the user is not logged in, and either case clears
    /// isReporting. Queued items then wait for the next call.
    /// </summary>
    protected static void StartReporting() {
        isReporting = true;
        if (isLogedIn && operations.Count > 0) {
            ReportOperation operation = operations[0];
            operations.RemoveAt(0);
            IAchievement currAchievement = GetAchievement(operation.id);
            // An override sets the percent outright; otherwise the operation adds to the cached
            // value, so a cached 40 plus 0.5 gives 40.5.
            double percent = operation.isOverride ? operation.percentProgress : currAchievement.percentCompleted + operation.percentProgress;
            // Completed achievements and lower values are dropped without a report. For example,
            // an override of 30 against a cached 40 is skipped.
            if (currAchievement.completed || percent < currAchievement.percentCompleted) {
                StartReporting();
                return;
            }
            // The cache is updated before the callback, so later operations build on the new value
            // even if the report fails.
            currAchievement.percentCompleted = percent;            
            Social.ReportProgress(operation.id, percent, (bool result) => {
                DebugReportResult(currAchievement, percent, result);
                StartReporting();
                return;
            });
        }
        else    isReporting = false;
    }

    /// <summary>
    /// While a report is running, items are appended without merging. Otherwise an item with the
    /// same id absorbs the new one, so two 0.5 entries for one id become a single 1.0 entry. A
    /// merge returns before the inTime check, so a merge never starts reporting.
    /// </summary>
    public static void AddProgress(ReportOperation operation, bool inTime = false) {        
        if (isReporting) {
            operations.Add(operation);
        }
        else {
            foreach (ReportOperation item in operations) {
                if (item.id.Equals(operation.id)) {
                    if (operation.isOverride) {
                        item.percentProgress = operation.percentProgress;
                    }
                    else {
                        item.percentProgress += operation.percentProgress;
                    }
                    return;
                }
            }
            operations.Add(operation);
        }

        if (inTime && !isReporting)
            StartReporting();
    }

    /// <summary>
    /// An unknown id gets a fresh achievement that is added to the cache, so callers never receive
    /// null.
    /// </summary>
    protected static IAchievement GetAchievement(string id) {
        foreach (IAchievement achieve in achievements) {
            if (achieve.id.Equals(id))
                return achieve;
        }
        IAchievement newAchieve = Social.CreateAchievement();
        newAchieve.id = id;
        achievements.Add(newAchieve);
        return newAchieve;

    }
    /// <summary>
    /// Reads only the cache; an id that is not cached yet gives 0.
    /// </summary>
    protected static double GetPercentProgress(string id) {
        foreach (IAchievement achieve in achievements) {
            if (achieve.id.Equals(id))
                return achieve.percentCompleted;
        }
        return 0;
    }
    
    public static void ResetAllAchieve() {
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements((bool result) => {
            Response.Log("ResetAllAchieve() is " + result);
            Social.LoadAchievements(LoadAchievments);
        });

        // Pending operations and the cached achievement percentages are dropped with the reset.
        operations = new List<ReportOperation>();
        achievements = new List<IAchievement>();
    }

    /// <summary>
    /// The logged percent is rounded to two decimals, so 33.456 logs as 33.46.
    /// </summary>
    private static void DebugReportResult(IAchievement achievement, double percent, bool result) {
        Response.Log(string.Format("ReportProgress(id : {0}, \tpercent : {1}*/{2},  \tsuccess : {3}",
            achievement.id,
            Mathf.Round((float)percent * 100) / 100f,
            achievement.percentCompleted,
            result ? "success" : "fail"));
    }
    
    /// <summary>
    /// An empty result keeps the current cache. Every load also queues 10 percent toward
    /// Progress_10times without starting a report.
    /// </summary>
    private static void LoadAchievments(IAchievement[] _achievements) {
        isLoading = true;        
        if (_achievements.Length != 0)
            achievements = new List<IAchievement>(_achievements);        
        PrintAllAchievement(achievements);
        AddProgress(new ReportOperation("Progress_10times", 10), false);
    }
    
    private static void PrintAllAchievement(List<IAchievement> achievements) {
        string result = "Loaded achieves : \n";
        foreach (IAchievement achieveItem in achievements) {
            result += string.Format("{0}, \tisCompleted {1}, \tisHidden {2}, \t{3}, \t{4}%\n",
                achieveItem.id, achieveItem.completed, achieveItem.hidden, achieveItem.lastReportedDate, achieveItem.percentCompleted);
        }
        Response.Log(result);
    }
}
