/*
 * Static wrappers that build a TJGsa.Param with the given name as its id and hand it to the
 * matching TJGsa call: plain events, timed event begin/end pairs, and level start, finish or fail.
 * The level methods also write a console log line with the level name.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalyzeEventHelp : MonoBehaviour
{
	/// <summary>
	/// A one-argument call binds here rather than to the optional-parameter overload, since C#
	/// prefers the candidate that needs no default filled in.
	/// </summary>
	public static void AnalyzeEvent(string eventName)
	{
		TJGsa.Param param = new TJGsa.Param();
		param.id = eventName;
		TJGsa.Event(param);
	}

	public static void AnalyzeEvent(string event_name, Dictionary<string, string> dict = null)
	{
		TJGsa.Param param = new TJGsa.Param();
		param.id = event_name;
		// When dict is null, param.dic is left at whatever the new Param holds.
		if (dict != null)
		{
			param.dic = dict;
		}
		TJGsa.Event(param);
	}

	public static void AnalyzeEventBegin(string event_name)
	{
		TJGsa.Param data = new TJGsa.Param
		{
			id = event_name
		};
		TJGsa.EventBegin(data);
	}

	public static void AnalyzeEventEnd(string event_name)
	{
		TJGsa.Param data = new TJGsa.Param
		{
			id = event_name
		};
		TJGsa.EventEnd(data);
	}

	public static void AnalyzeStartLevel(string level)
	{
		TJGsa.Param data = new TJGsa.Param
		{
			id = level
		};
		TJGsa.LevelStart(data);
		Debug.Log(level + "关开始了");
	}

	public static void AnalyzeFinishLevel(string level)
	{
		TJGsa.Param data = new TJGsa.Param
		{
			id = level
		};
		TJGsa.LevelFinish(data);
		Debug.Log(level + "过关了");
	}

	public static void AnalyzeFailLevel(string level)
	{
		TJGsa.Param data = new TJGsa.Param
		{
			id = level
		};
		TJGsa.LevelFail(data);
		Debug.Log(level + "关失败了");
	}
}
