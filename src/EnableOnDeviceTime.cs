/*
 * Keeps the object active only while the device's local time lies strictly between midnight of the
 * start date and midnight of the end date, so the end date itself is excluded.
 */
using UnityEngine;

public class EnableOnDeviceTime : MonoBehaviour {

    public int startYear;
    public int startMonth;
    public int startDate;

    public int endYear;
    public int endMonth;
    public int endDate;

    // Use this for initialization
    void Start () {
        // Out-of-range fields, such as month 0, make the DateTime constructor throw.
        System.DateTime startTime = new System.DateTime(startYear, startMonth, startDate);
        System.DateTime endTime = new System.DateTime(endYear, endMonth, endDate);
        System.DateTime now = System.DateTime.Now;

        if (now > startTime && now < endTime)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
	}
}
