using System;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Объединённый класс для работы с пуш-нотификациями
/// </summary>
public static class NotificationsMethod
{
	/// <summary>
	/// Запустить новые нотификации на несколько дней вперёд
	/// </summary>
	public static void SendNotificationManikinReady(int delay)
	{
		// Delays under 60 seconds are raised to 60.
		if (delay < 60) delay = 60;
		// Pushes the first notice out of the 21:00–08:59 window. Example: if the delay ends at
		// 22:30, hours up to 11 are added and it fires at 09:30, which is 39600 extra seconds.
		var delayTime = delay + GetSecondNextNotification(DateTime.Now + new TimeSpan(0, 0, delay));
		LocalNotification.SendNotification(0, delayTime, string.Empty, Localizator.s("dummiesReady"),
			new Color32(255, 68, 68, 255), true, true, true, LocalNotification.NotificationExecuteMode.Inexact);

		for (int i = 1; i <= 3; i++)
		{
			// Follow-ups fire 24, 48 and 72 hours after the first, under ids 1 to 3.
			LocalNotification.SendNotification(i, delayTime + (long)new TimeSpan(i * 24, 0, 0).TotalSeconds, string.Empty,
				Localizator.s("fuelReady"), new Color32(255, 68, 68, 255), true, true, true,
				LocalNotification.NotificationExecuteMode.Inexact);
		}
	}

	/// <summary>
	/// Поздний час
	/// </summary>
	public static bool IsDarkTime(DateTime current, TimeSpan time)
	{
		int hour = (current + time).Hour;
		// Hours 21 through 23 and 0 through 8 count as dark.
		return hour >= 21 || hour < 9;
	}

	/// <summary>
	/// Выбрать ближайшее свободное время для нотификации
	/// </summary>
	public static long GetSecondNextNotification(DateTime current)
	{
		for (int hour = 0; hour <= 24; hour++)
		{
			if (!IsDarkTime(current, new TimeSpan(hour, 0, 0)))
			{
				return hour * 3600;
			}
		}

		// Never reached: 25 consecutive hours always include an hour from 9 to 20.
		return 0L;
	}

	/// <summary>
	/// Удалить все назначенные нотификации на баке и из центра уведомлений (если есть)
	/// </summary>
	public static void CancelNotifications()
	{
		LocalNotification.CancelAllNotifications();
	}
}
