using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Turns child hand objects from either the system clock or an inspector-set time. The inspector
/// time advances by updateEverySeconds on each tick.
/// </summary>
public class RealTimeClock : MonoBehaviour {
	public bool trackTime = true;					//This bool determines if the clock should track time
	public bool useRealTime;						//This bool determines if the clock should use real time. Otherwise it will use the starting set hours n stuff
	public float updateEverySeconds = 1f;			//This is the coroutine speed on how frequently it should update the time
	public bool showSecondsHand = true;				//Determines if you want to track the seconds hand as well
	public Color clockBodyColour;					//The variable that holds the clock colour to change it easily from the inspector

	public int startSetHour;						//This script still works if you arent using real time and need them to start at a specific time, also used for scene saving and loading
	public int startSetMinute;
	public int startSetSecond;

	private GameObject HourHand;					//These three variables hold the hands actual physical game object for us to move around
	private GameObject MinuteHand;
	private GameObject SecondHand;

	private const float HOURMAX = 24f;				//A bunch of const floats to hold data instead of using hard numbers
	private const float MINUTEMAX = 60f;
	private const float SECONDMAX = 60f;

	private const float HOURStoDEGREES = 30f;
	private const float MINUTEStoDEGREES = 6f;
	private const float SECONDStoDEGREES = 6f;

	private const float SECONDStoMINUTES = 1f / 60f;
	private const float MINUTEStoHOURS = 1f / 60f;

	private int hour, minute;						//Hour, minute and second holds their respoective times, sec being a float because we calculate it based on the updateEverySeconds (IMPORTANT!)
	private float sec;
	private float hourDegree, minDegree;			//These hold the degrees for which to rotate the hour and minute any small % of deg if they havent moved
	private int modelRotationError;					//If your face model doesnt start at zero degrees, declare it here as well for the hands to compensate for it

	private bool timeEnded = false;									//A bool to check if our time has ended to restart the coroutine for time calculation if we so desire (look in the update loop
	private int firstStartHour, firstStartMinute, firstStartSecond;	//Used to check if time was changed in the inspector during runtime (so we dont reset the time to the hard set because there was an update)

	void Start () {
	
		firstStartHour = startSetHour;			//Setting out clockMemoryData
		firstStartMinute = startSetMinute;
		firstStartSecond = startSetSecond;

        GetHands ();							//Calling GetHands function to reference and check if we have all hands set

		if (useRealTime) {						//Real time wins over the hardset, if its being used, simply get the time from DateTime
			sec = System.DateTime.Now.Second;
			minute = System.DateTime.Now.Minute;
			hour = System.DateTime.Now.Hour;
		} else {								//Else we hardset it from the inspector based on if its > or < 60 for minutes and hours
			sec = startSetSecond;
			minute = startSetMinute;
			hour = startSetHour;
			// minDegree is set before CheckTimeValues because an overflow there may replace it.
			minDegree = startSetMinute;
			CheckTimeValues();
			// hourDegree is in hours and minDegree in minutes, and SetHands turns them into
			// degrees. For example, 3:30 gives hourDegree 3.5, which is 105 degrees.
			hourDegree = (startSetHour + (startSetMinute * MINUTEStoHOURS));
		}

		SetHands ();							//Calling sethands to set the hands based on if we use real time or not

		if (trackTime)							//Finaly we check if the track time bool is set to true and we simply start the time calculation coroutine IF time is tracked
			StartCoroutine (CalculateTime ());
	}
	/// <summary>
	/// This is the coroutine used to track the time for us, based on the time during the scene launch
	/// </summary>
	/// <returns>The time.</returns>
	IEnumerator CalculateTime(){
        //I decided to do a while because we can break it out of the loop this way if we wanto instead of using a for or something hard set
		while (trackTime) {
			if (useRealTime) {					//ONCE AGAIN we get the time from DateTime
				sec = System.DateTime.Now.Second;
				minute = System.DateTime.Now.Minute;
				hour = System.DateTime.Now.Hour;

				SetHands ();					//And we set the hands in a rotation manner depending on the computer time
			} else {							//Else we do all of it on our own...
				
				// A runtime edit of the start fields is detected against the last applied values.
				// Such an edit resets the clock to the new time.
				if (startSetHour != firstStartHour || startSetMinute != firstStartMinute || startSetSecond != firstStartSecond) {	//First we check if the scene data from the inspector has changed then we reset it like in the start function
					sec = startSetSecond;
					minute = startSetMinute;
					hour = startSetHour;
					minDegree = startSetMinute;
					CheckTimeValues();
					hourDegree = (startSetHour + (startSetMinute * MINUTEStoHOURS));
					firstStartHour = startSetHour;
					firstStartMinute = startSetMinute;
					firstStartSecond = startSetSecond;
				}

				// sec is a float so fractional steps add up. CheckTimeValues resets it to 0 at 60
				// and drops the excess. For example, with 1.5 s steps, 59 becomes 60.5 and then 0.
				sec += updateEverySeconds;
				// One tick of s seconds moves minDegree by s/60 minutes and hourDegree by s/3600
				// hours. With s = 1 that is 0.1 degrees for the minute hand and about 0.0083
				// degrees for the hour hand.
				minDegree += updateEverySeconds * MINUTEStoHOURS;
				hourDegree += updateEverySeconds * MINUTEStoHOURS * MINUTEStoHOURS;

				CheckTimeValues ();
				SetHands ();
			}

			// The wait equals the simulated step, so simulated time runs at real speed.
			yield return new WaitForSeconds (updateEverySeconds);
		}

		// Reached only once trackTime is false. The current time goes back into the start fields.
		// firstStart values are left as they were, so a restarted loop sees a change and resumes
		// from this time.
		timeEnded = true;								//We get here if we break out of the while loop, which means the time has ended..
		startSetHour = hour;							//We set the data from the inspector to be updated for save and loading
		startSetMinute = minute;
		print (sec);									//Debuggin
		startSetSecond = (int)sec;						//Also set the last second that we know of
	}

	void Update () {
        //Simply checking if the time has stopped and restarting a new coroutine if it does
		if (timeEnded) {
			// The flag is cleared first so that only one new coroutine starts.
			timeEnded = false;
			StartCoroutine (CalculateTime ());
		}
	}
	/// <summary>
	/// This function returns the current clock time
	/// </summary>
	/// <returns>The time.</returns>
	public string GetTime(){
		return hour + ":" + minute + ":" + sec;
	}

	/// <summary>
	/// This function checks the time values to make sure they dont go over the limit
	/// </summary>
	private void CheckTimeValues(){							
		//Some basic stuff, we need to check if the seconds run over so we reset it to zero and up the minute by one
		//We need to also check if the minutes are over 60 so we reset it to 0 and up the hour by one
		//Additionaly we need to check if the hour is over 24 so we for sure set it to 0, IMPORTANT if we didnt do this the divisions in the function lower would result in the arm going backwards and 
		//giving us some unpleasant weird behaviour!
		if (sec >= SECONDMAX) {
			sec = 0;
			minute++;
			// On a minute carry, the minute hand snaps to the whole minute and loses its
			// fractional position.
			minDegree = minute;
		}

		if (minute >= MINUTEMAX ) {
			minute = 0;
			hour++;
			// On an hour carry, the hour hand snaps to the whole hour and the minute hand to zero.
			hourDegree = hour;
			minDegree = 0;
		}

		// Hours wrap at 24 on a 12-hour face. 13 gives 390 degrees, the same position as 1 o'clock
		// at 30 degrees.
		if (hour >= HOURMAX) {
			hour = 0;
			hourDegree = 0;
		}
	}

	/// <summary>
	/// This function sets the hands on the clock
	/// </summary>
	private void SetHands(){
        //Im going to go a bit intoo detail about why i do things like this IMPORTANT! Just a note that everything should be done in local rotation, 
        //as our other solutions used Degrees and vector3.down, this is a solutin that makes use of Degrees and quaternions, we take the number, compare it to degree and rotate that much

        //In order to do this we standardise data as to what is
        //1 second 6 degrees, Hours being 30 degrees, minutes being 6, 1 minute being 1/60 of hours and 1 second being 1/60 of a minute 
        //We always set the hand to face a specific direction based on real timein DateTime format or if we are using minutes or hirs

        //We apply this by transforming local euler rotation into quaternions, this allows us to simply pass in the rotation via Euler angles which we compare with our conversion
        if (useRealTime) {
			// Real-time mode negates the angle and the simulated branch does not, so the two modes
			// rotate the hands in opposite z directions.
			if (showSecondsHand)
				SecondHand.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, -((sec * SECONDStoDEGREES) + modelRotationError)));	//We add our model rotation error so that the model is set on the right face
			MinuteHand.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, -((minute * MINUTEStoDEGREES) + modelRotationError)));
			// The hour hand also moves 0.5 degrees per minute, that is 30 degrees over 60 minutes.
			// For example, 2:30 gives 60 + 15 = 75 degrees.
			HourHand.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, -((hour * HOURStoDEGREES) + (minute * 0.5f) + modelRotationError)));
		} else {
			if (showSecondsHand)
				SecondHand.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, (sec * SECONDStoDEGREES) + modelRotationError));	//We add our model rotation error so that the model is set on the right face
			MinuteHand.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, (minDegree * MINUTEStoDEGREES) + modelRotationError));
			HourHand.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, (hourDegree * HOURStoDEGREES) + modelRotationError));
		}
	}

    /// <summary>
    /// This function gets the hands from the child sub object of the clock model
    /// </summary>
    private void GetHands(){
		// Hands are found by exact child name directly under this object.
		HourHand = transform.Find ("HourHand").gameObject;
		MinuteHand = transform.Find ("MinuteHand").gameObject;
		if (showSecondsHand)
			SecondHand = transform.Find ("SecondHand").gameObject;

		// With trackTime false, Start never begins the time coroutine.
		if (HourHand == null || MinuteHand == null) {
			trackTime = false;
			print ("Could not find one of the hand models. Make sure they are nammed correctly to HourHand, MinuteHand, and SecondHand. And also are children of the Clock Model");
		}
	}

	private void ChangeClockColor(){
		Material[] localMat = this.gameObject.GetComponent<Renderer> ().materials;
		foreach (Material m in localMat) {
			// Renderer.materials returns per-object instances named with an " (Instance)" suffix.
			// Only the body material is recoloured.
			if (m.name == "ClockBody (Instance)") {
				m.color = clockBodyColour;
			}
		}
	}
}
