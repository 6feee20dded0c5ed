/*
 * Receives Firebase Cloud Messaging data messages, checks them against a history kept in
 * PlayerPrefs, and grants rewards named in the message data. Start applies the saved push
 * permission and attaches the message handlers once per run. Each message runs a coroutine that
 * waits for network access and a server time, then builds a ReceivedNotificationInfo stamped with
 * that time. NotificationValidater decides through NotificationArchiver whether the push may be
 * used. Accepted pushes are archived, rewarded and counted. TimeUtility parses the month/day/year
 * strings that both classes compare.
 */
using Firebase.Messaging;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class FCM : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake, so it refers to the most recently woken FCM component.
    /// </summary>
    public static FCM instance = null;

    private NotificationArchiver pushArchiver;
    private NotificationValidater pushValidater;

    //저장 이름들  
    readonly string default_save_name = "default"; //아무것도 없을 때 + 디폴트 메시지
    readonly string is_subscribe_default_save_name = "sub_default_push_bool"; //디폴트 메시지에 섭스크라입되어있는지 
    readonly string is_received_handler_set_save_name = "fcm_event_handler_set";

    /// <summary>
    /// PlayerPrefs key counting pushes that passed validation and got through the reward step.
    /// </summary>
    public readonly string TOTAL_FCM_GET_COUNT_SAVENAME = "total_fcm_get_count";

    private void Awake()
    {
        instance = this;
    }

    //------------------ 외부에서 FCM 수신 여부 결정 
    public void SetPushActive(bool isActive)
    {
        // Stored as 1 or 0, which Start reads back with Convert.ToBoolean. The Firebase flag set
        // below decides whether a token is registered automatically on init.
        PlayerPrefs.SetInt("push_permission", Convert.ToInt32(isActive));

        if (isActive)
        {
            FirebaseMessaging.TokenRegistrationOnInitEnabled = true;
        }
        else if (!isActive)
        {
            FirebaseMessaging.TokenRegistrationOnInitEnabled = false;
        }
    }

    //------------------

    public void Start()
    {
        // With a saved choice, the three calls pass through the opposite value and end on the
        // saved one, so the preference and TokenRegistrationOnInitEnabled both finish equal to it.
        // With no saved choice, push is switched on.
        if (PlayerPrefs.HasKey("push_permission"))
        {
            bool permission = Convert.ToBoolean(PlayerPrefs.GetInt("push_permission"));

            SetPushActive(permission);

            SetPushActive(!permission);

            SetPushActive(permission);
        }
        else
        {
            SetPushActive(true);
        }

        // isHandlerSet is static and keeps its value across scene loads, so an FCM component in a
        // later scene does not attach the handlers a second time.
        if (isHandlerSet == false)
        {
            FirebaseMessaging.TokenReceived += OnTokenReceived;
            FirebaseMessaging.MessageReceived += OnMessageReceived;

            isHandlerSet = true;
        }
        // The validator reads history through this same archiver instance, so it sees every entry
        // archived here.
        pushArchiver = new NotificationArchiver();
        pushValidater = new NotificationValidater(pushArchiver);


        GameManager.instance.Load_Int_v3(TOTAL_FCM_GET_COUNT_SAVENAME, 0);
    }

    public static bool isHandlerSet = false;

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.LogWarning("Received Registration Token");
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        // The handlers are added once per run, so the message goes to the current scene's FCM.
        instance.StartCoroutine(instance.WaitUntillServerTimeReady(e));
    }

    /// <summary>
    /// Both waits poll once per frame. A message arriving offline shows the notice once, then waits
    /// with no time limit.
    /// </summary>
    IEnumerator WaitUntillServerTimeReady(MessageReceivedEventArgs e)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameManager.instance.mm.Message("현재 인터넷이 연결되어 있지 않아서 , 푸시알림의 보상을 지급받지 못하고 있습니다. ");
        }

        while (Application.internetReachability == NetworkReachability.NotReachable) //인터넷 연결  
        {
            Debug.Log($" 인터넷 안되는 중임 1!");
            yield return null;
        }

        // The push is stamped with this server time and validation compares it with stored dates,
        // so processing waits until the time is filled in.
        while (string.IsNullOrEmpty(GameManager.instance.daily_check.backgounrd_server_dt)) //백그라운드 서버 시간
        {
            Debug.Log($"서버시간이 널임 !!!!");

            yield return null;
        }

        try
        {
            Debug.Log(e.Message.RawData);

            Debug.Log("Received a new message from: " + e.Message.From);

            Debug.Log("Received a new message to: " + e.Message.To);

            string cur_server_time = GameManager.instance.daily_check.backgounrd_server_dt;

            // A string that fails the format check throws into the catch below, so nothing is
            // archived or granted.
            if (TimeUtility.IsValidTimeString(cur_server_time) == false)
            {
                throw (new FormatException("Invalid Server Time Format : " + cur_server_time));
            }

            // A missing push_id, push_type or receive_cooltime marks the info invalid and the
            // validator rejects it. A non-numeric cooltime throws into the catch instead.
            ReceivedNotificationInfo recivedPushInfo = new ReceivedNotificationInfo(e, cur_server_time); //푸시 정보 생성

            if (pushValidater.IsValidPush(recivedPushInfo) == false)
            {
                Debug.Log("이미 사용된 푸시 알림이거나 , 해당 푸시 알림이 유효하지 않습니다. ");

                GameManager.instance.mm.Message("이미 사용된 푸시 알림이거나 , 해당 푸시 알림이 유효하지 않습니다. ");

                yield break;
            }

            // Archiving comes before any reward, so a repeat delivery of this push is rejected
            // even if a reward step below throws.
            pushArchiver.Archive(recivedPushInfo); //아카이빙

            //--------------------- 푸시알림 키 체크하여 아이템 지급  
            if (e.Message.Data.ContainsKey("ruby")) //루비 코드가 있냐?
            {
                int ruby = int.Parse(e.Message.Data["ruby"]);

                if (ruby > 0)
                {
                    Manager.Get_Item(Resourse_Type.ruby, 0, ruby);
                }
            }

            if (e.Message.Data.ContainsKey("sp_boost"))
            {
                int sp_boost = int.Parse(e.Message.Data["sp_boost"]);

                if (sp_boost > 0)
                {
                    Manager.Get_Item(Resourse_Type.sp_boost, 0, sp_boost);
                }
            }
            if (e.Message.Data.ContainsKey("sealed_sword"))
            {
                int sealed_sword = int.Parse(e.Message.Data["sealed_sword"]);

                if (sealed_sword > 0)
                {
                    Manager.Get_Item(Resourse_Type.sealedEpicSword, 0, sealed_sword);
                }
            }
            //---------------------

            int beforeCount = PlayerPrefs.GetInt(TOTAL_FCM_GET_COUNT_SAVENAME);

            // GetInt returns 0 when the key is unset, so the first accepted push stores 1.
            beforeCount++;

            PlayerPrefs.SetInt(TOTAL_FCM_GET_COUNT_SAVENAME, beforeCount);
        }
        catch (Exception ex)
        {
            // Any exception from time validation, info building or reward parsing ends here and
            // shows its message to the player; the coroutine then finishes.
            Debug.Log("이미 사용된 푸시 알림이거나 , 해당 푸시 알림이 유효하지 않습니다. ");

            GameManager.instance.mm.Message("인터넷 연결을 확인해주세요. " + "\n" + ": " + ex.Message);
        }
    }
}
//--------------------



/// <summary>
/// 
/// PlayerPrefs 에 저장할 때 , 서버 타임 문자열 을 날짜로 변환하고 검사하는데 , 형식에 안맞으면 에러 발생 
/// 
/// </summary>
public class NotificationArchiver
{
    /// <summary>
    /// PlayerPrefs key holding the whole history as one LitJson array. Each method reloads and
    /// rewrites it instead of keeping a list in memory.
    /// </summary>
    readonly string notification_history_save_name = "notiftication_history_json";

    /// <summary>
    /// Before appending, a Unique push triggers a sweep of expired entries and a Routine push drops
    /// the stored entry with the same id, so a routine id's record is replaced rather than
    /// duplicated. The history is then rewritten and a cloud save is requested.
    /// </summary>
    public void Archive(ReceivedNotificationInfo pushInfo)
    {
        Debug.Log("type : " + pushInfo.push_type);

        if (pushInfo.push_type == "Unique") //특정 조건에서 전송시 받은 푸시 중에 너무 오래된 것은 비우기 
        {
            EraseOldUniquePushs();
        }
        else if (pushInfo.push_type == "Routine")
        {
            EraseLastRoutinePush(pushInfo.push_id);
        }

        List<ReceivedNotificationInfo> archive = LoadArchivedList();

        archive.Add(pushInfo);

        string inputString = JsonMapper.ToJson(archive);

        Debug.Log("Changed : " + inputString);

        PlayerPrefs.SetString(notification_history_save_name, inputString);

        PlayerPrefs.Save();


        GameManager.instance.cloud.SaveData(); //푸시 알림 정보 데이터를 저장 
    }

    /// <summary>
    /// Tests every archived entry, Routine ones included, and removes each one whose whole days
    /// since receipt reach its own receive_cooltime.
    /// </summary>
    public void EraseOldUniquePushs()
    {
        List<ReceivedNotificationInfo> archive = LoadArchivedList();

        string curServerTime = GameManager.instance.daily_check.backgounrd_server_dt;

        Debug.Log(" cur server time : " + curServerTime);

        DateTime convertedtime = TimeUtility.ConvertValsalinTimeStringToDateTime(curServerTime);

        List<ReceivedNotificationInfo> willRemoveList = new List<ReceivedNotificationInfo>();

        foreach (var info in archive)
        {
            string recieveTime = info.received_date;

            DateTime convertedRecieveTime = TimeUtility.ConvertValsalinTimeStringToDateTime(recieveTime);

            // Both dates are midnight values, so the span is a whole number of days. Received on
            // the 1st with the server on the 8th of the same month gives 7, which removes an entry
            // with a cooltime of 7 or less.
            TimeSpan dayLength = convertedtime - convertedRecieveTime;

            int passedDay = Convert.ToInt32(dayLength.TotalDays);

            if (passedDay >= info.receive_cooltime)
            {
                willRemoveList.Add(info);
            }
        }

        int top = willRemoveList.Count - 1;

        // Each Erase reloads and rewrites the stored list and matches by id and date, not by
        // position.
        for (int i = top; i >= 0; i--)
        {
            Debug.Log("Remove Old Unique Push : " + willRemoveList[i].push_id + "," + willRemoveList[i].received_date);

            Erase(willRemoveList[i]);
        }


        GameManager.instance.cloud.SaveData(); //푸시 알림 정보 데이터를 저장 
    }


    public void EraseLastRoutinePush(string id)
    {
        ReceivedNotificationInfo erasedInfo = GetLastRoutinePushInfo(id);

        if (erasedInfo == null)
        {
            return;
        }

        Erase(erasedInfo);
    }

    /// <summary>
    /// Removes only the first entry with the same id and received date. With no match the list is
    /// unchanged but is still written back.
    /// </summary>
    private void Erase(ReceivedNotificationInfo info)
    {
        List<ReceivedNotificationInfo> archive = LoadArchivedList();

        int index = archive.FindIndex(x => x.push_id == info.push_id && x.received_date == info.received_date);

        if (index >= 0)
        {
            archive.RemoveAt(index);
        }

        string inputString = JsonMapper.ToJson(archive);

        PlayerPrefs.SetString(notification_history_save_name, inputString);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the received date of the first stored entry with this id, of any type. If there is
    /// none it returns the string None, which IsValidRoutinePush tests for.
    /// </summary>
    public string GetLastRoutineRecivedTime(string id)
    {
        if (IsContainedPush(id) == false)
        {
            return "None";
        }
        else
        {
            List<ReceivedNotificationInfo> archive = LoadArchivedList();

            foreach (var push in archive)
            {
                if (push.push_id == id)
                {
                    Debug.Log(id + "is contained");
                    return push.received_date;
                }
            }

            return "None";
        }
    }

    /// <summary>
    /// Returns the first match in stored order, or null; EraseLastRoutinePush returns early on
    /// null.
    /// </summary>
    public ReceivedNotificationInfo GetLastRoutinePushInfo(string id)
    {
        List<ReceivedNotificationInfo> archive = LoadArchivedList();

        for (int i = 0; i < archive.Count; i++)
        {
            if (archive[i].push_id == id)
            {
                return archive[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches on id alone, whatever the push type.
    /// </summary>
    public bool IsContainedPush(string id)
    {
        List<ReceivedNotificationInfo> archive = LoadArchivedList();

        foreach (var pushInfo in archive)
        {
            if (pushInfo.push_id == id)
            {
                Debug.Log(id + "~" + pushInfo.push_id);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A missing key gives an empty list, so a first-time caller gets no entries rather than an
    /// error.
    /// </summary>
    List<ReceivedNotificationInfo> LoadArchivedList()
    {
        List<ReceivedNotificationInfo> archive = new List<ReceivedNotificationInfo>();

        if (PlayerPrefs.HasKey(notification_history_save_name))
        {
            string loadedInfoString = PlayerPrefs.GetString(notification_history_save_name);

            Debug.Log("Archived Push History : " + loadedInfoString);

            archive = JsonMapper.ToObject<List<ReceivedNotificationInfo>>(loadedInfoString);
        }
        else
        {
            Debug.Log("No Archive");
            archive = new List<ReceivedNotificationInfo>();
        }

        return archive;
    }

    
}
//--------------------



public class NotificationValidater
{
    /// <summary>
    /// The same archiver FCM writes to, so checks see every entry archived so far.
    /// </summary>
    NotificationArchiver archiver;

    public NotificationValidater(NotificationArchiver archiverInput)
    {
        archiver = archiverInput;
    }


    /// <summary>
    /// Infos missing a required key are rejected here. Push types other than Unique and Routine
    /// fall through the switch and are rejected too.
    /// </summary>
    public bool IsValidPush(ReceivedNotificationInfo pushInfo)
    {
        if (pushInfo.IsValid == false)
            return false;
        
        Debug.Log("Valid Test");
        Debug.Log(pushInfo.push_type);

        switch (pushInfo.push_type)
        {
            case "Unique":    //원타임이면 리시브된 기록이 없는지만 
                return IsValidUniquePush(pushInfo);
            case "Routine":
                return IsValidRoutinePush(pushInfo);
        }

        return false;
    }

    /// <summary>
    /// A Unique push is accepted only while no entry with its id exists. Once EraseOldUniquePushs
    /// removes an expired entry, the same id can be accepted again.
    /// </summary>
    bool IsValidUniquePush(ReceivedNotificationInfo pushInfo)
    {
        if (archiver.IsContainedPush(pushInfo.push_id) == false) //오직 단 한번만 보낸 푸시인데 
        {
            return true; //히스토리에 같은 아이디가 없을 때만 유효한 푸시메시지 
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A Routine push is accepted on its first arrival, or once the whole days since the stored
    /// receipt reach the new push's cooltime. With cooltime 1, a push the next day gives 1 and
    /// passes; one on the same day gives 0 and fails.
    /// </summary>
    bool IsValidRoutinePush(ReceivedNotificationInfo pushInfo) //히스토리 체크해보고 유효한지  
    {
        string lastPushTime = archiver.GetLastRoutineRecivedTime(pushInfo.push_id);

        Debug.Log("Last push time : " + lastPushTime);

        if (lastPushTime == "None")
        {
            Debug.Log("This is First Routine Push  ! ");
            return true;
        }
        else
        {
            Debug.Log("ther is Alread same id push routine");

            DateTime nowPushTime = TimeUtility.ConvertValsalinTimeStringToDateTime(pushInfo.received_date); // push info received date 
            DateTime convertedLastPushtime = TimeUtility.ConvertValsalinTimeStringToDateTime(lastPushTime);

            TimeSpan dayLength = nowPushTime - convertedLastPushtime;

            // Convert.ToInt32 rounds, but a span between two midnights is already a whole number
            // of days.
            int passedDay = Convert.ToInt32(dayLength.TotalDays);

            Debug.Log("It Passed day routine : " + passedDay);

            if (passedDay >= pushInfo.receive_cooltime)
            {
                Debug.Log("last push receive time :" + lastPushTime);

                Debug.Log("cooltime :" + pushInfo.receive_cooltime);

                Debug.Log("Day passed :" + passedDay);

                return true;
            }
            else
            {
                Debug.Log("It is Not Valid Routine Push");
                return false;
            }
        }  //같은 아이디 푸시의 수신 기록이 있어요
    }
}
//--------------------



public static class TimeUtility
{
    /// <summary>
    /// Accepts month/day/year with exactly three integer parts, within the ranges checked below:
    /// month 0 to 12, day 0 to 35, year 0 to 3000.
    /// </summary>
    public static bool IsValidTimeString(string serverTimeString)
    {
        string[] deconstructed = serverTimeString.Split('/');

        Debug.Log(deconstructed.Length);

        if (deconstructed.Length == 3) //잘못된 형식 클리어
        {
            bool isDayParsed = int.TryParse(deconstructed[1], out int day);

            bool isYearParsed = int.TryParse(deconstructed[2], out int year);

            bool isMonthParsed = int.TryParse(deconstructed[0], out int month);

            Debug.Log(" 시간 !! " + day + ":" + month + ":" + year);

            if (isDayParsed == false || isYearParsed == false || isMonthParsed == false)
                return false;

            if (day > 35 || day < 0) //day
                return false;

            if (year < 0 || year > 3000) //year
                return false;

            if (month < 0 || month > 12) //month
                return false;


            return true;
        }

        return false;
    }

    /// <summary>
    /// Parses month/day/year into a midnight DateTime. int.Parse throws on a non-numeric part and
    /// the DateTime constructor throws on an impossible date.
    /// </summary>
    public static DateTime ConvertValsalinTimeStringToDateTime(string customServerString)
    {
        Debug.Log(customServerString);
        string[] deconstructed = customServerString.Split('/');

        int month = int.Parse(deconstructed[0]);
        int day = int.Parse(deconstructed[1]);
        int year = int.Parse(deconstructed[2]);

        return new DateTime(year, month, day, 0, 0, 0);
    }

    /// <summary>
    /// True only when subject is strictly after comparee; equal values give false.
    /// </summary>
    public static bool IsLaterThan(DateTime subject, DateTime comparee)
    {
        int result = subject.CompareTo(comparee);

        if (result == 0)
        {
            return false;
        }
        else if (result < 0)
        {
            return false;
        }
        else if (result > 0)
        {
            return true;
        }

        return true;
    }

    /// <summary>
    /// Same as IsLaterThan, except that equal values also give true.
    /// </summary>
    public static bool IsSameOrLaterThan(DateTime subject, DateTime comparee)
    {
        int result = subject.CompareTo(comparee);

        if (result == 0)
        {
            return true;
        }
        else if (result < 0)
        {
            return false;
        }
        else if (result > 0)
        {
            return true;
        }

        return true;
    }

}
//--------------------



[Serializable]
public class ReceivedNotificationInfo
{
    /// <summary>
    /// Set only by the message constructor; the parameterless constructor leaves it false.
    /// </summary>
    private bool isValid = false;

    public bool IsValid => isValid;

    public string push_id;
    /// <summary>
    /// Compared against Unique and Routine; any other value is rejected by the validator.
    /// </summary>
    public string push_type;
    public string received_date;
    public int receive_cooltime;

    /// <summary>
    /// Used when JsonMapper rebuilds history entries from the stored JSON.
    /// </summary>
    public ReceivedNotificationInfo()
    {

    }

    /// <summary>
    /// Starts valid and becomes invalid if push_id, push_type or receive_cooltime is missing from
    /// the message data. received_date is always the server time passed in.
    /// </summary>
    public ReceivedNotificationInfo(MessageReceivedEventArgs push_data_raw, string cur_server_time)
    {
        isValid = true;

        if (push_data_raw.Message.Data.ContainsKey("push_id"))
        { 
            push_id = push_data_raw.Message.Data["push_id"];

            Debug.Log("push_id : " + push_id);
        }
        else
        {
            isValid = false;
        }

        if (push_data_raw.Message.Data.ContainsKey("push_type"))
        {
            push_type = push_data_raw.Message.Data["push_type"];

            Debug.Log("push_type : " + push_type);
        }
        else
        {
            isValid = false;
        }

        received_date = cur_server_time;

        if (push_data_raw.Message.Data.ContainsKey("receive_cooltime"))
        {
            // Convert.ToInt32 on a string throws FormatException for non-numeric text, and the
            // exception reaches the caller.
            receive_cooltime = Convert.ToInt32(push_data_raw.Message.Data["receive_cooltime"]);

            Debug.Log("receive_cooltime : " + receive_cooltime);
        }
        else
        {
            isValid = false;
        }
    }
}
