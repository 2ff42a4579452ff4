/*
 * Connects the fight window and game-wide fight events to the lock-step fight module while the
 * battle runs. Register adds or removes every window and static event handler as a pair. Button
 * handlers check local preconditions and then send an action through PlayerLogicFrameSend instead
 * of changing game state directly. Event handlers refresh the window only when the event concerns
 * the local player's actor or user id. OnEnter resets the window and picks which controls this
 * player sees.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = Debuger;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using Vector2Int = UnityEngine.Vector2Int;
using Vector3 = UnityEngine.Vector3;

namespace Eel.RtsFrameSync
{
	public class PVSZFightingFightMediator : PVSZStateFightFsmMediatorBase
	{
		private Eel.UGUI.PVSZFightWindow _window;
		private PVSZFightingState _state;

		private PVSZFightHandler handler;
		private PVSZFightPlayer fp;
		/// <summary>
		/// The state must be a PVSZFightingState whose FSM owner already holds a PVSZFightHandler.
		/// </summary>
		public PVSZFightingFightMediator(PVSZStateFightFsmBase state, Window window) : base(state, window)
		{
			_window = window as Eel.UGUI.PVSZFightWindow;
			_state = state as PVSZFightingState;
			handler = _state.Fsm.Owner.fightHandler as PVSZFightHandler;
		}
		/// <summary>
		/// Each += has a matching -= in the else branch. The state calls this with true on enter
		/// and false on leave, so an unpaired entry would leave a handler attached after leaving,
		/// or make it fire twice after re-entry.
		/// </summary>
		public override void Register(bool register)
		{
			base.Register(register);
			if (register)
			{
				_window.onClickTestBtn += OnClickTestBtn;
				_window.onClickCreateBtn += OnClickCreateBtn;
				_window.onClickAnswerItem += OnClickAnswerItem;
				_window.onClickTeamABtn += OnClickTeamABtn;
				_window.onClickTeamBBtn += OnClickTeamBBtn;
				_window.onClickBeanBtn += OnClickBeanBtn;
				_window.onPlantChangeDown += OnPlantChangeDown;
				_window.onClickChangeQuestionType += OnClickChangeQuestionType;
				_window.onClickAngryBtn += OnClickAngryBtn;
				_window.onClickEndGameBtn += OnClickEndGameBtn;
				_window.onClickPauseBtn += OnClickPauseBtn;
				_window.onClickSoundSaveBtn += OnClickSoundSaveBtn;
				_window.onClickSoundCancelBtn += OnClickSoundCancelBtn;
				_window.onClickSoundCloseBtn += OnClickSoundCloseBtn;
				_window.onClickTeaSoundBtn += OnClickTeaSoundBtn;

				FightActor.onActorIntoAttack += OnActorIntoAttack;
				FightActor.onActorIntoDie += OnActorIntoDie;
				FightActor.onActorChangeAngry += OnActorChangeAngry;
				FightFactory.onZombieRightChange += OnZombieRightChange;
				AnswerAction.onPlayerScoreChange += OnPlayerScoreChange;
				PVSZFightPlayer.onQuestionChange += OnQuestionChange;
				PVSZFightPlayer.onBeanChange += OnBeanChange;
				ChangeQuestionAction.onChangeQuestion += OnChangeQuestion;
			}
			else
			{
				_window.onClickTestBtn -= OnClickTestBtn;
				_window.onClickCreateBtn -= OnClickCreateBtn;
				_window.onClickAnswerItem -= OnClickAnswerItem;
				_window.onClickTeamABtn -= OnClickTeamABtn;
				_window.onClickTeamBBtn -= OnClickTeamBBtn;
				_window.onClickBeanBtn -= OnClickBeanBtn;
				_window.onPlantChangeDown -= OnPlantChangeDown;
				_window.onClickChangeQuestionType -= OnClickChangeQuestionType;
				_window.onClickAngryBtn -= OnClickAngryBtn;
				_window.onClickEndGameBtn -= OnClickEndGameBtn;
				_window.onClickPauseBtn -= OnClickPauseBtn;
				_window.onClickSoundSaveBtn -= OnClickSoundSaveBtn;
				_window.onClickSoundCancelBtn -= OnClickSoundCancelBtn;
				_window.onClickSoundCloseBtn -= OnClickSoundCloseBtn;
				_window.onClickTeaSoundBtn -= OnClickTeaSoundBtn;

				FightActor.onActorIntoAttack -= OnActorIntoAttack;
				FightActor.onActorIntoDie -= OnActorIntoDie;
				FightActor.onActorChangeAngry -= OnActorChangeAngry;
				FightFactory.onZombieRightChange -= OnZombieRightChange;
				AnswerAction.onPlayerScoreChange -= OnPlayerScoreChange;
				PVSZFightPlayer.onQuestionChange -= OnQuestionChange;
				PVSZFightPlayer.onBeanChange -= OnBeanChange;
				ChangeQuestionAction.onChangeQuestion -= OnChangeQuestion;
			}
		}

		/// <summary>
		/// Opens the sound settings panel that the save, cancel and close handlers below hide
		/// again.
		/// </summary>
		private void OnClickTeaSoundBtn()
		{
			_window.OpenSoundSetting();
		}

		/// <summary>
		/// Close and cancel only hide the sound panel; nothing is sent.
		/// </summary>
		private void OnClickSoundCloseBtn()
		{
			_window.view.soundsetting_image.gameObject.SetActive(false);
		}

		private void OnClickSoundCancelBtn()
		{
			_window.view.soundsetting_image.gameObject.SetActive(false);
		}

		/// <summary>
		/// Slider values are scaled to whole percentages and truncated, so 0.756 becomes 75. All
		/// three go out as one lock-step action before the panel is hidden.
		/// </summary>
		private void OnClickSoundSaveBtn()
		{
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new SettingSoundAction((int)(_window.view.soundsetting_bg_ver_bg_slider.value * 100),(int)( _window.view.soundsetting_bg_ver_game_slider.value * 100),(int)( _window.view.soundsetting_bg_ver_word_slider.value * 100)));
			_window.view.soundsetting_image.gameObject.SetActive(false);
		}
		private void OnClickPauseBtn()
		{
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PauseSend();
		}
		private void OnClickEndGameBtn()
		{
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new EndGameAction());
		}
		/// <summary>
		/// Sends the rage action only when the local actor's Angry has reached MaxAngry; otherwise
		/// the click does nothing.
		/// </summary>
		private void OnClickAngryBtn()
		{
			PVSZFightHandler handler = _state.Fsm.Owner.fightHandler as PVSZFightHandler;
			FightActor myActor = handler.GetActor(handler.MyActorId) as FightActor;
			if (myActor.Angry >= myActor.MaxAngry)
			{
				SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new AngryAction(myActor.ActorId));
			}
		}

		/// <summary>
		/// Only changes to the local player's actor update the rage bar.
		/// </summary>
		private void OnActorChangeAngry(FightActor actor)
		{
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			if (actor.ActorId == myActorId)
			{
				_window.RefleshAngry(actor.Angry, actor.MaxAngry);
			}
		}

		private void OnClickChangeQuestionType(PVSZFightHandler.QuestionType questionType)
		{
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new ChangeQuestionAction((int)questionType));
		}
		/// <summary>
		/// Treats a drop on the map as a request to swap the local plant with another plant. The
		/// screen point becomes a grid cell. Columns 3 through 13, an empty cell, a non-plant
		/// actor, a local actor not in its attack state, the actor itself, or a plant of the other
		/// team are rejected, mostly with a tip. Cells that pass open confirmation box 3001.
		/// </summary>
		private void OnPlantChangeDown(UnityEngine.Vector2 position)
		{
			Vector3 pos = SingletonMonoBehaviour<GameMgr>.Instance.mainCamera.ScreenToWorldPoint(position);
			Vector2Int gridPos = SingletonMonoBehaviour<MapConfigInfo>.Instance.WorldToGrid(pos);
			var handler = _state.Fsm.Owner.fightHandler as PVSZFightHandler;
			FightActor myActor = handler.GetActor(handler.MyActorId) as FightActor;
			if (gridPos.x >= 3 && gridPos.x <= 13) //先后区不能换位置
				return;
			if (!(myActor as FightPlant))
				return;
			if (!(myActor as FightPlant).IsStateAttack())
			{
				SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("角色死亡");
				return;
			}

			if (!SingletonMonoBehaviour<MapConfigInfo>.Instance.IsPosEmpty(gridPos))
			{
				FightActor otherActor = handler.GetActor(gridPos) as FightActor;
				if (myActor == otherActor)
				{
					SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("不能是自己");
					return;
				}
				if (otherActor is FightPlant)
				{
					if (otherActor.TeamA != myActor.TeamA)
					{
						SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非法位置");
						return;
					}
				}
				else
				{
					SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非法位置");
					return;
				}
			}
			else
			{
				return;
			}

			// The checks are repeated inside the confirm callback because the board can change
			// while the box is open. Only here must the target also be an AI-controlled plant
			// still in its attack state before ChangePosAction is sent.
			SingletonWindow<Eel.UGUI.MessageBox>.Instance.Open(3001, (objs) =>
			{
				if (!(myActor as FightPlant))
				{
					SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("僵尸萨满不能换位置");
					return;
				}
				if (!(myActor as FightPlant).IsStateAttack())
				{
					SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("角色死亡");
					return;
				}
				if (!SingletonMonoBehaviour<MapConfigInfo>.Instance.IsPosEmpty(gridPos))
				{
					FightActor otherActor = handler.GetActor(gridPos) as FightActor;
					if (myActor == otherActor)
					{
						SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("不能是自己");
						return;
					}
					if (otherActor is FightPlant)
					{
						if (otherActor.TeamA == myActor.TeamA)
						{
							if (!otherActor.IsAI)
							{
								SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非AI角色");
								return;
							}
							if (!(otherActor as FightPlant).IsStateAttack())
							{
								SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("角色死亡");
								return;
							}
                            SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new ChangePosAction(myActor.ActorId, otherActor.ActorId));
						}
						else
						{
							SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非法位置");
						}
					}
					else
					{
						SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非法位置");
					}
				}
			}, null);
		}
		/// <summary>
		/// Looks up the local player by the service's player id and sends BeanAction only while
		/// that player has at least one bean.
		/// </summary>
		private void OnClickBeanBtn()
		{
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			PVSZFightPlayer player = SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler.GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer;
			if (player.Bean > 0)
			{
				SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new BeanAction(myActorId));
			}
		}
		private void OnClickTeamBBtn()
		{
			PVSZFightHandler handler = _state.Fsm.Owner.fightHandler as PVSZFightHandler;
			_window.ShowFightPlayersInfo(handler.GetTeamBName(), handler.GetTeamBPlayers());
		}
		private void OnClickTeamABtn()
		{
			PVSZFightHandler handler = _state.Fsm.Owner.fightHandler as PVSZFightHandler;
			_window.ShowFightPlayersInfo(handler.GetTeamAName(), handler.GetTeamAPlayers());
		}
		/// <summary>
		/// Any score change refreshes both team totals, whoever scored.
		/// </summary>
		private void OnPlayerScoreChange()
		{
			PVSZFightHandler handler = _state.Fsm.Owner.fightHandler as PVSZFightHandler;
			_window.RefleshScore(handler.GetTeamATotalScore(), handler.GetTeamBTotalScore());
		}
		/// <summary>
		/// Counts are forwarded only when the event is for the local actor and that actor is a
		/// FightFactory.
		/// </summary>
		private void OnZombieRightChange(FightActor actor, int precount, int lastcount, int targetcount, int maxcount)
		{
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			if (actor.ActorId == myActorId && actor is FightFactory)
			{
				_window.RefleshZombieRight(precount, lastcount, targetcount, maxcount);
			}
		}

		/// <summary>
		/// Death of the local actor hides the question panel; OnActorIntoAttack below shows it
		/// again.
		/// </summary>
		private void OnActorIntoDie(int actorId)
		{
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			if (myActorId == actorId)
			{
				_window.ShowQuestion(false);
			}
		}
		private void OnActorIntoAttack(int actorId)
		{
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			if (myActorId == actorId)
			{
				_window.ShowQuestion(true);
			}
		}
		/// <summary>
		/// Sends the question text and the chosen option index, together with the local actor id.
		/// </summary>
		private void OnClickAnswerItem(string question, int whichAnswer)
		{
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new AnswerAction(myActorId, question, whichAnswer));
		}
		/// <summary>
		/// Create and test clicks are ignored until LockStep reports it has started.
		/// </summary>
		private void OnClickCreateBtn()
		{
			if (!SingletonMonoBehaviour<LockStep>.Instance.Start)
				return;
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new CreateAction(3, 0, 0));
		}
		private void OnClickTestBtn()
		{
			if (!SingletonMonoBehaviour<LockStep>.Instance.Start)
				return;
			int myActorId = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId;
			SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new TestAction(myActorId));
		}

		/// <summary>
		/// Resets the battle window when the fight begins. Register has already added OnBeanChange;
		/// the direct assignment below drops every other subscriber and leaves that handler exactly
		/// once. A teacher gets only the teacher panel. A student sees the rage slider when its
		/// actor has MaxAngry above zero and the bean button otherwise, and sees the zombie slider
		/// only for a FightFactory.
		/// </summary>
		protected override void OnEnter()
		{
			_window.view.buyequip_image.gameObject.SetActive(false);
			_window.view.selectplants_image.gameObject.SetActive(false);
			_window.view.preparetime_text.gameObject.SetActive(false);
			_window.view.bigpreparetime_text.gameObject.SetActive(false);
			PVSZFightPlayer.onBeanChange = OnBeanChange;

			_window.ShowTeamAButton(true);
			_window.ShowTeamBButton(true);
			_window.ShowBeanButton(true);
			_window.ShowPlantChange(true);
			_window.ShowDrop(false);
			_window.RefleshBean(0);
			_window.RefleshScore(0, 0);
			_window.ClearDragParent();
			
			fp = _state.Fsm.Owner.fightHandler.GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer;
			if (fp != null)
			{
				if (fp.IsTeacher)
				{
					_window.view.teacherui_image.gameObject.SetActive(true);
				}
				else
				{
					FightActor actor = _state.Fsm.Owner.fightHandler.GetActor((_state.Fsm.Owner.fightHandler as PVSZFightHandler).MyActorId) as FightActor;
					_window.view.answerquestion_angry_slider.gameObject.SetActive(actor.MaxAngry > 0);
					_window.view.answerquestion_beanbutton_button.gameObject.SetActive(actor.MaxAngry <= 0);
					_window.view.answerquestion_zombieright_slider.gameObject.SetActive(actor is FightFactory);

					_window.RefleshZombieRight(0, 0, 0, 0);
					_window.RefleshAngry(0, 1);
				}
			}
		}

		/// <summary>
		/// Bean changes of other players are ignored.
		/// </summary>
		private void OnBeanChange(PVSZFightPlayer player)
		{
			if (Framework.Instance.GetService().playerId == player.UserId)
			{
				_window.RefleshBean(player.Bean);
			}
		}
		/// <summary>
		/// A change-question event redraws the question only for non-teacher players.
		/// </summary>
		private void OnChangeQuestion(int userId)
		{
			PVSZFightPlayer player = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).GetPlayer(userId) as PVSZFightPlayer;
			if (!player.IsTeacher)
			{
				OnQuestionChange(player);
			}
		}
		/// <summary>
		/// Rebuilds the local player's question panel. Each entry of player.answers picks one
		/// option: 0 is the correct word, and n is entry n-1 of the wrong-word list. So [2, 0, 1]
		/// shows wrong[1], the correct one, then wrong[0]. EN shows the word with Chinese options,
		/// CH shows the translation with English options, and SOUND shows an empty prompt with
		/// Chinese options while the word's audio plays. The first argument flags words whose score
		/// exceeds 100.
		/// </summary>
		private void OnQuestionChange(PVSZFightPlayer player)
		{
			if (Framework.Instance.GetService().playerId == player.UserId)
			{
				_window.ShowQuestion(true);

				PVSZFightHandler.QuestionType questionType = (_state.Fsm.Owner.fightHandler as PVSZFightHandler).questionType;
				if (questionType == PVSZFightHandler.QuestionType.EN)
				{
					List<string> answers = new List<string>();
					foreach (int index in player.answers)
					{
						if (index == 0)
						{
							answers.Add(player.topic.WordInfo.translate);
						}
						else
						{
							answers.Add(player.topic.WrongWord_zh[index - 1]);
						}
					}
					_window.RefleshQuestion(player.topic.WordInfo.score > 100, player.topic.WordInfo.word, answers);
				}
				else if (questionType == PVSZFightHandler.QuestionType.CH)
				{

					List<string> answers = new List<string>();
					foreach (int index in player.answers)
					{
						if (index == 0)
						{
							answers.Add(player.topic.WordInfo.word);
						}
						else
						{
							answers.Add(player.topic.WrongWord_en[index - 1]);
						}
					}
					_window.RefleshQuestion(player.topic.WordInfo.score > 100, player.topic.WordInfo.translate, answers);
				}
				else if (questionType == PVSZFightHandler.QuestionType.SOUND)
				{

					List<string> answers = new List<string>();
					foreach (int index in player.answers)
					{
						if (index == 0)
						{
							answers.Add(player.topic.WordInfo.translate);
						}
						else
						{
							answers.Add(player.topic.WrongWord_zh[index - 1]);
						}
					}
					_window.RefleshQuestion(player.topic.WordInfo.score > 100, "", answers);
					// Stops every coroutine running on GameMgr, including any earlier clip, before
					// this word's voice file starts.
					SingletonMonoBehaviour<GameMgr>.Instance.StopAllCoroutines();
					SingletonMonoBehaviour<GameMgr>.Instance.StartCoroutine(SingletonMonoBehaviour<GameMgr>.Instance.PlayMp3(player.topic.VoicePath));
				}
			}
		}

		protected override void OnLeave()
		{
		}

		protected override void OnUpdate(float deltaTime)
		{
		}
	}
}
