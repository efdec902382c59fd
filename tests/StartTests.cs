/*
 * Each test starts the game through TestGame.Start from seeded PlayerPrefs keys, optionally drives
 * it with host commands such as "quit", "wait" or "call", and then checks display texts, statics
 * or the PlayerPrefs the game saved back.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartShowsTheSavedMoney()
	{
		TestGame.Start(("Coins", 40), ("Diamonds", 7), ("Tickets", 2));
		Loader loader = TestGame.Get<Loader>();
		Assert.Equal("40", loader.coinDisplay[0].text);
		Assert.Equal("7", loader.diamondDisplay[0].text);
		Assert.Equal("2", loader.ticketsDisplay[0].text);
	}

	[Fact]
	public void TimeAwayLowersTheFoodBarAndAddsToDirtTime()
	{
		TestGame.Start(("Tuto", 1), ("Character_BarFood", 1f), ("Dirt_Time", 100f), ("Time_Quit", TestGame.Ago(3600)));
		// Dirt_Time grows by the seconds spent away: 100 seeded plus 3600 since Time_Quit gives
		// 3700.
		Assert.Equal(3700f, PlayerPrefs.GetFloat("Dirt_Time"), 0);
		TestGame.Run("quit");
		// The food bar drains at foodSpeed seconds per full bar, so an hour away from 1 leaves 1 -
		// 3600 / foodSpeed.
		Assert.Equal(1f - 3600f / TestGame.Get<BarManager>().foodSpeed, PlayerPrefs.GetFloat("Character_BarFood"), 3);
	}

	[Fact]
	public void NewDayIsTrueOnceThenFalseOnTheNextLoad()
	{
		TestGame.Start(("Tuto", 1), ("Time_Day", TestGame.Ago(86400)));
		Assert.True(TimeCompare.newDay);
		// The second start feeds back the Time_Day the first load stored, so the stored day
		// matches today and newDay stays false.
		TestGame.Start(("Tuto", 1), ("Time_Day", PlayerPrefs.GetString("Time_Day")));
		Assert.False(TimeCompare.newDay);
	}

	[Fact]
	public void WheelSpinPaysAPrizeAndCountsWheelCount()
	{
		TestGame.Start(("Tuto", 1), ("Character_BarFood", 1f), ("Character_BarJoy", 1f), ("Character_BarEnergy", 1f));
		TestGame.Run("call Wheel.Spin");
		// The wait lets the spin finish and pay out before WheelCount and the three currencies are
		// read.
		TestGame.Run("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("WheelCount"));
		Assert.True(PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("Diamonds") + PlayerPrefs.GetInt("Tickets") > 0);
	}
}
