/*
 * Logging goes through the static field Log.ILog, which can be replaced at any time. By default it
 * is a UnityLogger, which sends Debug and Info to Debug.Log, Warning to Debug.LogWarning and Error
 * to Debug.LogError.
 */
using System;

namespace ET
{
	public interface ILog
	{
		void Debug(string message);
		void Info(string message);
		void Warning(string message);
		void Error(string message);
	}

	public static class Log
	{
		public static ILog ILog = new UnityLogger();

		public static void Debug(string message)
		{
			ILog.Debug(message);
		}

		public static void Info(string message)
		{
			ILog.Info(message);
		}

		public static void Warning(string message)
		{
			ILog.Warning(message);
		}

		public static void Error(string message)
		{
			ILog.Error(message);
		}

		/// <summary>
		/// The exception's ToString text goes out as one error message, so its type, message and
		/// stack trace stay together.
		/// </summary>
		public static void Error(Exception e)
		{
			ILog.Error(e.ToString());
		}
	}

	public class UnityLogger: ILog
	{
		public void Debug(string message)
		{
			UnityEngine.Debug.Log(message);
		}

		public void Info(string message)
		{
			UnityEngine.Debug.Log(message);
		}

		public void Warning(string message)
		{
			UnityEngine.Debug.LogWarning(message);
		}

		public void Error(string message)
		{
			UnityEngine.Debug.LogError(message);
		}
	}
}
