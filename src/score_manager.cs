/*
 * Fills the title's score texts from web requests. PostScores sends the run's user, name, score,
 * mode, car, level, time tm and the SetupHS value as escaped query parameters, with an empty
 * string when that value is null. GettingScores and GettingRanks fetch the list and rank for the
 * same mode and level into highscores and ranks, and a failed fetch leaves the text unchanged.
 * Start's coroutine is a separate enumerator class given this instance, which writes tm through
 * ___tm.
 */
using System;
using System.Collections;
using UnityEngine;
using CompilerGenerated;

/// <summary>
/// The summary of the last run on the title screen, with the publisher's score list and rank.
/// </summary>
[Serializable]
public class score_manager : MonoBehaviour
{
	public GameObject lastscore;

	public GUIText highscores;

	public GUIText ranks;

	private float tm;

	public void ___tm(float value) { tm = value; }

	public IEnumerator Start()
	{
		return new Start___generator122_Enumerator(this);
	}

	public IEnumerator PostScores()
	{
		object hs = SetupHS.SetUpHS();
		WWW post = new WWW("http://games.example/postscore.aspx?userid=" + WWW.EscapeURL(GameManager.userid) + "&name=" + WWW.EscapeURL(GameManager.uname) + "&score=" + WWW.EscapeURL("" + GameManager.genScore) + "&mode=" + WWW.EscapeURL(GameManager.gameMode) + "&car=" + GameManager.car_choice + "&level=" + GameManager.env_choice + "&time=" + WWW.EscapeURL("" + tm) + "&hs=" + WWW.EscapeURL(hs == null ? "" : hs.ToString()));
		yield return post;
	}

	public IEnumerator GettingScores()
	{
		WWW scores = new WWW("http://games.example/getscores.aspx?mode=" + WWW.EscapeURL(GameManager.gameMode) + "&level=" + GameManager.env_choice);
		yield return scores;
		if (scores.error == null)
			highscores.text = scores.text;
	}

	public IEnumerator GettingRanks()
	{
		WWW rank = new WWW("http://games.example/getrank.aspx?userid=" + WWW.EscapeURL(GameManager.userid) + "&mode=" + WWW.EscapeURL(GameManager.gameMode) + "&level=" + GameManager.env_choice);
		yield return rank;
		if (rank.error == null)
			ranks.text = rank.text;
	}
}
