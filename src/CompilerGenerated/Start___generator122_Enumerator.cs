/*
 * Ends a game for a score_manager and shows the last game's stats. If a game was running, it stops
 * the game and computes GameManager.genScore for the mode. When that score is positive and saving
 * is on, it waits for PostScores before going on. In every case it then starts GettingScores and
 * GettingRanks without waiting for them, and in the same step writes a summary into lastscore's
 * guiText. It then ends.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class Start___generator122_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected float _multi;
		
		protected string _txt;
		
		protected string _carname;
		
		protected string _lvlname;
		
		protected string _gmode;
		
		protected score_manager _self;
		
		public Start___generator122_Enumerator(score_manager self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			switch (_state)
			{
			case 1:
				break;
			case 2:
				return false;
			default:
				// Only the first run after a game scores it. gameRunning is cleared at once, so a
				// repeat run keeps the stored genScore and only redraws the stats.
				if (GameManager.gameRunning)
				{
					GameManager.gameRunning = false;
					if (GameManager.gameMode == "timed")
					{
						// For example, gameTime 120 gives (420 - 120) / 60 = 5, so the spin and
						// bonus scores are each multiplied by 5.
						_multi = (420 - GameManager.gameTime) / 60;
						GameManager.genScore = GameManager.rotScore * _multi + GameManager.bonScore * _multi;
						_self.___tm(GameManager.gameTime);
					}
					else
					{
						// This is a weighted sum of the counters, and checked makes an overflow
						// throw instead of wrapping. For example, hangTime 2 and hangTimeA 1 add
						// 200 + 500.
						GameManager.genScore = checked(GameManager.rotScore + GameManager.bonScore + GameManager.hangTime * 100 + GameManager.hangTimeA * 500 + GameManager.hangTimeI * 2500 + GameManager.superSpin * 500);
						if (GameManager.nitroEnabled)
						{
							GameManager.genScore += 5000;
						}
						_self.___tm(GameManager.gameTimer);
					}
					if (GameManager.genScore > 0 && GameManager.opt_saving != 0)
					{
						// This resumes at state 1, which skips scoring and goes straight to
						// fetching scores once PostScores finishes.
						return Yield(1, _self.StartCoroutine_Auto(_self.PostScores()));
					}
				}
				break;
			}
			_self.StartCoroutine_Auto(_self.GettingScores());
			_self.StartCoroutine_Auto(_self.GettingRanks());
			_txt = "";
			// A genScore below 1 means there are no stats to show, so only a notice is written.
			if (GameManager.genScore < 1)
			{
				_txt = "You dont have any last game stats this session";
			}
			else
			{
				_txt = "Total: " + GameManager.genScore + " - Spin: " + GameManager.rotScore + " Bonuses: " + GameManager.bonScore + " SuperPins: " + GameManager.superSpin + " HT: " + GameManager.hangTime + " HTA: " + GameManager.hangTimeA + " HTI: " + GameManager.hangTimeI;
				_carname = "";
				// Car and level codes outside the listed cases leave the name empty.
				switch (GameManager.car_choice)
				{
				case 1:
					
					_carname = "RAZOR";
					break;
				case 2:
					
					_carname = "BUZZ";
					break;
				case 3:
					
					_carname = "FLAME";
					break;
				case 4:
					
					_carname = "TRUK";
					break;
				case 5:
					
					_carname = "TRIKE";
					break;
				}
				_lvlname = "";
				switch (GameManager.env_choice)
				{
				case 1:
					
					_lvlname = "TRIXTER PARK";
					break;
				case 2:
					
					_lvlname = "DIRT ZONE";
					break;
				case 3:
					
					_lvlname = "CONSTRUCTION CITY";
					break;
				case 4:
					
					_lvlname = "PINBALL HEAVEN";
					break;
				case 5:
					
					_lvlname = "BOXED IN";
					break;
				case 6:
					
					_lvlname = "CLEAN YOUR ROOM";
					break;
				case 7:
					
					_lvlname = "CASTLE KEEP";
					break;
				}
				_gmode = GameManager.gameMode.ToString().ToUpper();
				// A gameTime above 50 is appended to the mode label, for example TIMED 120.
				if (GameManager.gameTime > 50)
				{
					_gmode += " " + GameManager.gameTime;
				}
				// PadRight lines the labels up in columns, and PadLeft zero-fills the numbers, so
				// a score of 1234 shows as 00001234.
				_txt = "Car: " + _carname.PadRight(10, ' ') + "Level: " + _lvlname.ToString().PadRight(22, ' ') + "Game Mode: " + _gmode.ToString().PadRight(10, ' ');
				_txt += "\nTotal Score: " + GameManager.genScore.ToString().PadLeft(8, '0') + "  Spin Score: " + GameManager.rotScore.ToString().PadLeft(8, '0') + "  Bonuses: " + GameManager.bonScore.ToString().PadLeft(8, '0') + "  SuperPins: " + GameManager.superSpin.ToString().PadLeft(3, '0');
				_txt += "\nHangTimes: " + GameManager.hangTime.ToString().PadLeft(5, '0') + "  Awesome HangTimes: " + GameManager.hangTimeA.ToString().PadLeft(5, '0') + "  Insane HangTimes: " + GameManager.hangTimeI.ToString().PadLeft(5, '0');
			}
			_self.lastscore.guiText.text = _txt;
			// The state becomes 2, and a later MoveNext answers that state with false.
			Yield(2, null);
			return false;
		}
	}
}
