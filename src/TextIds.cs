/// <summary>
/// Text identifiers numbered by declaration order, 67 members in all, with null_id as 0 and
/// purchaseSuccessful_id as 66. Because each value comes from its position, inserting or removing a
/// member shifts every later number, so anything keyed on the integer, such as stored values or a
/// table indexed by it, would then resolve to different text. null_id is also what a default
/// TextIds value holds.
/// </summary>
public enum TextIds
{
	null_id,
	play_id,
	aaa_id,
	music_id,
	fx_id,
	on_id,
	off_id,
	sound_id,
	reset_id,
	language_id,
	steeringWheel_id,
	arrowButtons_id,
	character1_id,
	character2_id,
	character3_id,
	progressText_id,
	clear_id,
	titleSelectCharacter_id,
	storyTextWorld0_id,
	storyTextWorld1_id,
	storyTextWorld2_id,
	achievementsText_id,
	playText_id,
	next_id,
	world1_id,
	world2_id,
	world3_id,
	selectLevel_id,
	shop_id,
	upgrade_1,
	upgrade_2,
	upgrade_3,
	Upgrades_id,
	tutorialText1_id,
	tutorialText2_id,
	ok_id,
	im_id,
	ready_id,
	time_id,
	coins_id,
	cancel_id,
	areYouSure_id,
	buy_id,
	youNeedToBuy_id,
	congratsForBeingAConsumer_id,
	yes_id,
	no_id,
	gameCompleted_id,
	menu_id,
	restart_id,
	resume_id,
	gas_id,
	missionCompleted_id,
	cashEarned_id,
	youEarned_id,
	stars_id,
	star_id,
	gas1_id,
	youAreAFailure_id,
	watchVideo_id,
	setCamera_id,
	youNeedUpgrade_id,
	toContinue_id,
	continue_id,
	purchaseCancelled_id,
	purchaseFailed_id,
	purchaseSuccessful_id
}
