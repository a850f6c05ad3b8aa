/*
 * Sends gameplay analytics to PlayFab as player events. Each public static method builds a new
 * dictionary and puts its arguments under fixed keys. It then passes that body and an enum tag to
 * Write, which turns the tag into a lowercase event name and sends a WritePlayerEvent request. No
 * state is kept between calls, and the caller gets no result or error, so it never learns whether
 * an event was stored.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace RALNEREX.PFLog
{
    public class LogEvent
    {
        /// <summary>
        /// Write lowercases each member's name to form the PlayFab event name, so TUTORIAL_STEP is
        /// sent as tutorial_step. Renaming a member changes the name recorded on the server, while
        /// the numeric values are never sent.
        /// </summary>
        private enum AnalyticEvent
        {
            FIRST_INTERACTION = 0,
            TUTORIAL_START,
            TUTORIAL_COMPLETE,
            TUTORIAL_SKIP,
            TUTORIAL_STEP,
            ACCOUNT_LEVEL_UP,
            CHARACTER_LEVEL_UP,
            ACCOUNT_RANK_UP,
            ACHIEVEMENT_UNLOCKED,
            SCREEN_VISIT,
            RATE_GAME_INTERACTION,
            CHEST_OPEN_STARTED,
            CHEST_OPEN_END,
            SHOP_ITEM_VIEWED,
            DLC_PROGRESSION,
            ITEM_CLICK,
            ABILITY_UPGRADED,
            EQUIPMENT_LEVEL_UPGRADED,
            EQUIPMENT_STAR_UPGRADED,
            ENHANCE_EQUIPMENT,
            TUTORIAL_BEGIN,
            TUTORIAL_FINISH,
            MATCH_MAKE_FAILED,
            USER_COMMON_DATA
        }
        /// <summary>
        /// Every logging method is static, so no instance is needed to send events.
        /// </summary>
        public LogEvent()
        {
        }

        public static void FirstInteraction(int actionId)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("action_id",actionId);
            Write(AnalyticEvent.FIRST_INTERACTION,body);
        }
        
        public static void TutorialStart(string tutorialId)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("tutorial_id",tutorialId);
            Write(AnalyticEvent.TUTORIAL_START,body);
        }
        
        public static void TutorialComplete(string tutorialId)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("tutorial_id",tutorialId);
            Write(AnalyticEvent.TUTORIAL_COMPLETE,body);
        }
        
        /// <summary>
        /// The step index is kept in the body as a string, not an int, unlike the numeric indexes
        /// in the level and rank events.
        /// </summary>
        public static void TutorialSkip(string stepIndex, string tutorialId)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("step_index",stepIndex);
            body.Add("tutorial_id",tutorialId);
            Write(AnalyticEvent.TUTORIAL_SKIP,body);
        }
        
        public static void TutorialStep(string stepIndex, string tutorialId)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("step_index",stepIndex);
            body.Add("tutorial_id",tutorialId);
            Write(AnalyticEvent.TUTORIAL_STEP,body);
        }

        /// <summary>
        /// The body is empty, so only the event name tutorial_begin identifies this event.
        /// </summary>
        public static void TutorialBegin()
        {
            Dictionary<string, object> body = new Dictionary<string,object>();
            Write(AnalyticEvent.TUTORIAL_BEGIN,body);
        }

        /// <summary>
        /// This is a separate event tag from TutorialComplete, and it carries an int index rather
        /// than a tutorial id.
        /// </summary>
        public static void TutorialFinish(int index)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("Finish ",index);
            Write(AnalyticEvent.TUTORIAL_FINISH,body);
        }
        
        /// <summary>
        /// new_level_index is also used by CharacterLevelUp, UpgradeAbility, UpgradeLevelEquipment
        /// and EnhanceEquipment, so only the event name tells their levels apart.
        /// </summary>
        public static void AccountLevelUp(int level)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("new_level_index",level);
            Write(AnalyticEvent.ACCOUNT_LEVEL_UP,body);
        }
        
        public static void CharacterLevelUp(string charName, int level)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("char_name",charName);
            body.Add("new_level_index",level);
            Write(AnalyticEvent.CHARACTER_LEVEL_UP,body);
        }
        
        public static void AccountRankUp(int rank)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("new_rank",rank);
            Write(AnalyticEvent.ACCOUNT_RANK_UP,body);
        }
        
        public static void AchievementUnlocked(int archieveId)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("achievements_id",archieveId);
            Write(AnalyticEvent.ACHIEVEMENT_UNLOCKED,body);
        }

        public static void ScreenVisit( string sceneName)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("scene_name",sceneName);
            Write(AnalyticEvent.SCREEN_VISIT,body);
        }

        public static void UpgradeAbility(string abilityName, int level)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("ability_name",abilityName);
            body.Add("new_level_index",level);
            Write(AnalyticEvent.ABILITY_UPGRADED,body);
        }
        
        public static void UpgradeLevelEquipment(string itemName, int level)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("item_name",itemName);
            body.Add("new_level_index",level);
            Write(AnalyticEvent.EQUIPMENT_LEVEL_UPGRADED,body);
        }
        
        /// <summary>
        /// The star count goes under new_star_index rather than new_level_index, which keeps it
        /// separate from the equipment level data.
        /// </summary>
        public static void UpgradeStarEquipment(string itemName, int star)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("item_name",itemName);
            body.Add("new_star_index",star);
            Write(AnalyticEvent.EQUIPMENT_STAR_UPGRADED,body);
        }
        
        public static void EnhanceEquipment(string itemName, int level)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("item_name",itemName);
            body.Add("new_level_index",level);
            Write(AnalyticEvent.ENHANCE_EQUIPMENT,body);
        }

        /// <summary>
        /// These keys are camelCase, while the other events use snake_case keys.
        /// </summary>
        public static void MatchmakeFailed(string buildVersion, string gameMode)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("buildVersion",buildVersion);
            body.Add("gameMode",gameMode);
            Write(AnalyticEvent.MATCH_MAKE_FAILED,body);
        }
         
        /// <summary>
        /// The JSON arrives as one string and is stored as the single value of key data, without
        /// being split into separate fields.
        /// </summary>
        public static void UpdateCommonData(string jsonData)
        {
            Dictionary<string,object> body = new Dictionary<string, object>();
            body.Add("data",jsonData);
            Write(AnalyticEvent.USER_COMMON_DATA,body);
        }

        /// <summary>
        /// Builds the event name from the enum, so ACCOUNT_RANK_UP becomes account_rank_up, and
        /// sends it with the given body. The nulls fill the result callback, error callback, custom
        /// data and extra headers, so no code runs on success or failure.
        /// </summary>
        private static void Write(AnalyticEvent _event, Dictionary<string, object> _body)
        {
            string event_name = _event.ToString().ToLower();
            // The request is asynchronous, so Write returns before PlayFab answers.
            PlayFabClientAPI.WritePlayerEvent(new WriteClientPlayerEventRequest
            {
                Body = _body,
                EventName = event_name
            }, null, null, null, null);
        }
    }
}
