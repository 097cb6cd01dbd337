using System;
using UnityEngine;

/// <summary>
/// Stores the time of the next treasure as day, hour, minute and second fields, which are
/// serialized with JsonUtility.
/// </summary>
public class TimeSystem 
{

    public int day;
    public int hour;
    public int minute;
    public int second;
    /// <summary>
    /// This is the number of hours to wait between treasures.
    /// </summary>
    public int timeRemaining = 4;

    
    public string SaveToString()    // convert dữ liệu một object sang chuỗi JSon
    {
        return JsonUtility.ToJson(this);    
    }

    /// <summary>
    ///  convert dữ liệu JSon sang object
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    static public TimeSystem CreateFromJson(string json) 
    {
        
        return JsonUtility.FromJson<TimeSystem>(json);
    }

    public void Reset()
    {
        // Example: at 22:00 with 4 hours, the fields become the next day's date with an hour of 2.
        ToTimeSystem(DateTime.Now + new TimeSpan(timeRemaining, 0, 0));
    }
    public TimeSpan ToTimeSpan()    // chuyển đổi  dữ liệu kiểu datetime
    {
        // The day field is the day of the month, read here as a count of days.
        return new TimeSpan(day,hour,minute,second);
    }

    /// <summary>
    /// Thiết đặt ngày giờ hiện tại
    /// </summary>
    /// <param name="dateTime"></param>
    public void ToTimeSystem(DateTime dateTime)     
    {
        day = dateTime.Day;
        hour = dateTime.Hour;
        minute = dateTime.Minute;
        second = dateTime.Second;
    }
    /// <summary>
    /// Set time lần đầu
    /// </summary>
    public void FirstTimes()        
    {
        ToTimeSystem(DateTime.Now);
    }
    /// <summary>
    /// nếu datetime.now - datetime không âm trả ra reward
    /// </summary>
    /// <returns></returns>
    public bool CheckTreasure()
    {
        // Today's day of the month is added to TimeOfDay, so both sides count days the same way.
        if (TimeSpan.FromDays(DateTime.Now.Day) + DateTime.Now.TimeOfDay - ToTimeSpan() >= TimeSpan.Zero)     //.timeofday: chỉ số giờ,phút,giây
        {
          
            // A new wait period starts only when the reward is granted.
            Reset();
            Debug.Log("GetReward");
            return true;
        }
        Debug.Log("Cant get this");
        return false;

    }

}
