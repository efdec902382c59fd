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
}
