/*
 * Checks that texts and ordinals come from the English table and that the culture is en-US. Also
 * checks that the month title follows that culture and the clock, and that the year title reads
 * the current year plus 1000.
 */
using System;
using Xunit;

public class LocalisationTests : EngineTest
{
	[Fact]
	public void TextsComeFromTheEnglishTableAndDatesFromTheCulture()
	{
		Assert.Equal("Checkpoint {0}/{1}", Localisation.StringForKey(LocaleKey.CheckpointTitle));
		Assert.Equal("3rd", Localisation.OrdinalForNumber(3));
		Assert.Equal("en-US", Localisation.singleton.culture.Name);

		RaceManager.singleton.SetDate(0, 2);
		Assert.Equal(DateTime.UtcNow.ToString("MMMM", Localisation.singleton.culture), RaceManager.singleton.MonthTitle());
		Assert.Equal((DateTime.UtcNow.Year + 1000).ToString(), RaceManager.singleton.YearTitle());
	}
}
