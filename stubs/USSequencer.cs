// Stand-in for the uSequencer cutscene plug-in: a sequence of a given length whose timeline sends each event's
// message to its target once, when the play head passes the event's time. The host writes the timelines; a target
// made at run time (a god brought in by the battle) is named, and found when its event comes.
using System.Collections.Generic;
using UnityEngine;

public class USSequencer : MonoBehaviour
{
	public class TimelineEvent
	{
		public float time;
		public GameObject target;
		public string targetName;
		public string message;
		public object argument;
	}

	public float Duration = 1f;
	public List<TimelineEvent> events = new List<TimelineEvent>();
	float runningTime;
	int next;
	bool playing;

	public bool IsPlaying { get { return playing; } }
	public float RunningTime { get { return runningTime; } }

	public USSequencer AddEvent(float time, GameObject target, string message, object argument = null)
	{
		return Add(new TimelineEvent { time = time, target = target, message = message, argument = argument });
	}

	public USSequencer AddEvent(float time, string targetName, string message, object argument = null)
	{
		return Add(new TimelineEvent { time = time, targetName = targetName, message = message, argument = argument });
	}

	USSequencer Add(TimelineEvent e)
	{
		events.Add(e);
		events.Sort((a, b) => a.time.CompareTo(b.time));
		return this;
	}

	public void Play() { playing = true; }
	public void Pause() { playing = false; }

	public void Stop()
	{
		playing = false;
		runningTime = 0f;
		next = 0;
	}

	void Update()
	{
		if (!playing) return;
		runningTime += Time.deltaTime;
		float played = runningTime;
		while (playing && next < events.Count && events[next].time <= played && runningTime == played)
		{
			TimelineEvent e = events[next++];
			GameObject target = e.target ?? (e.targetName != null ? GameObject.Find(e.targetName) : null);
			if (target != null) target.SendMessage(e.message, e.argument);
		}
		if (playing && runningTime >= Duration) Stop();
	}
}
