/*
 * Checks NotificationsMethod's timing against times the test passes in, and its schedule through
 * LocalNotification.scheduled, where each notification is kept by id.
 */
using System;
using Xunit;

public class NotificationTests
{
    [Fact]
    public void NextNotificationWaitsForTheLightHours()
    {
        Assert.Equal(0, NotificationsMethod.GetSecondNextNotification(new DateTime(2026, 1, 1, 12, 0, 0)));
        // At 22:00 the next light hour is 9:00 the next day, 11 hours on; at noon there is no
        // wait.
        Assert.Equal(11 * 3600, NotificationsMethod.GetSecondNextNotification(new DateTime(2026, 1, 1, 22, 0, 0)));
    }

    [Fact]
    public void DarkTimeRunsFrom21To9()
    {
        DateTime midnight = new DateTime(2026, 1, 1);
        // The edges: 20:59 is light, 21:00 dark, 8:59 still dark and 9:00 light again.
        Assert.False(NotificationsMethod.IsDarkTime(midnight, new TimeSpan(20, 59, 0)));
        Assert.True(NotificationsMethod.IsDarkTime(midnight, new TimeSpan(21, 0, 0)));
        Assert.True(NotificationsMethod.IsDarkTime(midnight, new TimeSpan(8, 59, 0)));
        Assert.False(NotificationsMethod.IsDarkTime(midnight, new TimeSpan(9, 0, 0)));
    }

    [Fact]
    public void NotificationsAreScheduledADayApartUntilCancelled()
    {
        NotificationsMethod.SendNotificationManikinReady(5);
        var first = LocalNotification.scheduled[0];
        // The delay depends on the hour the test runs, so only its range is checked: 60 s, plus up
        // to 12 h.
        Assert.InRange(first.delay, 60, 60 + 12 * 3600);
        Assert.Equal(Localizator.s("dummiesReady"), first.message);
        for (int day = 1; day <= 3; day++)
        {
            // Each following day's notification comes exactly 86400 s after the one before.
            Assert.Equal((first.delay + day * 86400, Localizator.s("fuelReady")), LocalNotification.scheduled[day]);
        }
        NotificationsMethod.CancelNotifications();
        Assert.Empty(LocalNotification.scheduled);
    }
}
