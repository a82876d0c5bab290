using UnityEngine;
using Xunit;

public class TextTests : GameTest
{
	[Fact]
	public void EveryIdTheCodeReadsHasAText ()
	{
		Assert.True (GameContent.Boot ());
		IMultilanguage texts = GameManager.Instance.GetTextmanager ();
		string[] ids = { "steeringWheel_id", "arrowButtons_id", "on_id", "off_id", "youEarned_id", "stars_id", "star_id", "cashEarned_id" };
		foreach (string id in ids)
			Assert.NotEqual (id, texts.GetText (id));
		for (int level = 0; level < 15; level++)
			Assert.NotEqual ("storyInLevel" + level + "_id", texts.GetText ("storyInLevel" + level + "_id"));
		Assert.Equal ("Steering wheel", texts.GetText ("steeringWheel_id"));
		// An unknown id is given back as the text.
		Assert.Equal ("nothing_id", texts.GetText ("nothing_id"));
	}

	[Fact]
	public void TextsWrapAtWordsToAWidthOrToTheirCollider ()
	{
		Assert.True (GameContent.Boot ());
		IMultilanguage texts = GameManager.Instance.GetTextmanager ();
		// A character is half a unit wide: 10 units hold 20 characters.
		TextMesh mesh = GameContent.Text (new GameObject ("Panel"), "Story", 0, 0);
		texts.GetTextToMatchWidth ("storyInLevel0_id", mesh, 10);
		Assert.Equal ("Your first day on\nthe job. Drive the\ntruck into the\nmarked parking spot.", mesh.text);

		// A word wider than the width keeps a line of its own.
		texts.GetTextToMatchWidth ("cashEarned_id", mesh, 2);
		Assert.Equal ("Cash\nearned:", mesh.text);

		mesh.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (6, 1, 1);
		texts.GetTextToMatchCollider ("steeringWheel_id", mesh);
		Assert.Equal ("Steering\nwheel", mesh.text);
	}
}
