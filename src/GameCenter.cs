using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
public class GameCenter : GameCenterBase
{       
    static string progress_start = "Progress_start";
    static string progress_facebook = "Progress_facebook";
    static string progress_1hour = "Progress_1hour";
    static string progress_10times = "Progress_10times";

    static string speed_done = "Speed_done";
    static string speed_allstars = "Speed_allstars";
    static string speed_100jumps = "Speed_100jumps";
    static string speed_200batuts = "Speed_200batuts";
    
    static string clown_done = "Clown_done";
    static string clown_allstars = "Clown_allstars";
    static string clown_100box = "Clown_100box";
    static string clown_100bubble = "Clown_100bubble";   
    
    static string danger_done = "Danger_done";
    static string danger_allstars = "Danger_allstars";
    static string danger_100gun = "Danger_100gun";
    static string danger_200brick = "Danger_200brick";

    public static void ShowAchievmentUI() {
		#if REPORTING
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		#endif
    }

    public static void Init() {        
        GameController.StartLevelAction += HandleStartLevel;
        GameController.WinLevelAction += WinLevelHandler;
        GameController.FailLevelAction += FailLevelHandler;
        GameController.ForceReloadLevelAction += ForceReloadLevelHandler;
        Progress.ActionPackUpdate += HandlePackUpdate;
        Progress.ActionMedalCount += HandleMedalCount;
        Progress.ActionBonusStar += HandleBonusStar;
        FacebookManager.FBStateAction += HandleFBState;
        PlayerController.MechanicUse += HandleMechanicUse;
        PlayerController.ConditionAdd += HandleConditionAdd;
        PlayerController.StateAction += HandleState;
        Login();
    }

	static void HandleBonusStar(int bonusStarCount) {		
	}

	static void HandleState(PlayerState prev, PlayerState curr) {
		if(prev == PlayerState.BubbleFly )
			AddProgress(new ReportOperation(clown_100bubble, 1, false), false);
	}

	static void HandleFBState (FBState state) {
		switch(state) {
		case FBState.Login:
		case FBState.User:
			AddProgress(new ReportOperation(progress_facebook, 100, true));
			break;
		}
	}

	static void HandleMedalCount (int medalCount) {
	}

    static void HandleMechanicUse(MechanicType mechanic) {
        switch (mechanic) {
            case MechanicType.CannonPush:
                AddProgress(new ReportOperation(danger_100gun, 1), false);               
			break;
            case MechanicType.Trampline:
                AddProgress(new ReportOperation(speed_200batuts, 0.5), false);
			break;
            case MechanicType.BananaBreak:
                AddProgress(new ReportOperation(clown_100box, 1), false);
			break;
            case MechanicType.BreakStill:
                AddProgress(new ReportOperation(danger_200brick, 0.5), false);
			break;
        }
    }

	static void HandleConditionAdd (ConditionType condition) {
		switch (condition) {
			case ConditionType.jump:
				AddProgress(new ReportOperation(speed_100jumps, 1), false);
				break;
		}
	}

    static void HandleStartLevel(int packId, int levelId, bool isDayMode) {				
        AddProgress(new ReportOperation(progress_start, 100), true);
    }	
    
    static void HandlePackUpdate(PackProgress pack) {						
		if(pack.IsPassed) {			
			switch (pack.Id) {
				case 1:
                AddProgress(new ReportOperation(speed_done, 100), true);
				break;
				case 2:
                AddProgress(new ReportOperation(clown_done, 100), true);
				break;
				case 3:
                AddProgress(new ReportOperation(danger_done, 100), true);
				break;
			}
        }
		if(pack.IsAllStars) {				
			switch (pack.Id) {
				case 1:
				AddProgress(new ReportOperation(speed_allstars, 100), true);
				break;
				case 2:
				AddProgress(new ReportOperation(clown_allstars, 100), true);
				break;
				case 3:
				AddProgress(new ReportOperation(danger_allstars, 100), true);
				break;
			}			
		}

    }

    static void WinLevelHandler(int pack, int level, bool isDayMode, LevelResult result) {
        AddProgress(new ReportOperation(progress_1hour, result.LevelTime / (60 * 60 / 100d)), true);
    }
    static void FailLevelHandler(int pack, int level, bool isDayMode, LevelResult result) {        
        AddProgress(new ReportOperation(progress_1hour, result.LevelTime / (60 * 60 / 100d)), true);
    }
    static void ForceReloadLevelHandler(int pack, int level, bool isDayMode, LevelResult result) {
        AddProgress(new ReportOperation(progress_1hour, result.LevelTime / (60 * 60 / 100d)), true);
    }            
}
