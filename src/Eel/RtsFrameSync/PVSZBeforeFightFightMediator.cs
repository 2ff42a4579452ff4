/*
 * Drives the pre-fight UI for the local player and sends that player's setup choices as
 * logic-frame actions. Register hooks the drop, plant-created, equip-click and gold-change events,
 * and it must be called with false to unhook the same ones. OnEnter caches the local player in fp
 * and shows the countdown, the equipment shop, or plant selection, depending on the player's role.
 * Drops and equipment purchases are checked on the client and then sent through
 * rtsFrameSyncFightModule, and the gold shown is refreshed from events.
 */
namespace Eel.RtsFrameSync
{
    public class PVSZBeforeFightFightMediator : PVSZStateFightFsmMediatorBase
    {
        private Eel.UGUI.PVSZFightWindow _window;
        private PVSZBeforeFightState _state;
        /// <summary>
        /// This holds the local player cached in OnEnter. It is null if the lookup fails or the
        /// player is not a PVSZFightPlayer, and in that case OnDrop does nothing.
        /// </summary>
        private PVSZFightPlayer fp;

        public PVSZBeforeFightFightMediator(PVSZStateFightFsmBase state, Window window) : base(state, window)
        {
            _window = window as Eel.UGUI.PVSZFightWindow;
            _state = state as PVSZBeforeFightState;
        }

        /// <summary>
        /// The static events (dropCallback, CreatePlantDone, onGoldChange) outlive this object, so
        /// every Register(true) needs a matching Register(false) to release them.
        /// </summary>
        public override void Register(bool register)
        {
            base.Register(register);

            if (register)
            {
                DropHandle.dropCallback += OnDrop;
                CreateAction.CreatePlantDone += OnCreatePlant;
                _window.onClickEquipItem += OnClickEquipItem;
                PVSZFightPlayer.onGoldChange += OnGoldChange;
            }
            else
            {
                DropHandle.dropCallback -= OnDrop;
                CreateAction.CreatePlantDone -= OnCreatePlant;
                _window.onClickEquipItem -= OnClickEquipItem;
                PVSZFightPlayer.onGoldChange -= OnGoldChange;
            }
        }

        /// <summary>
        /// The event fires for every player, so only the local player's gold reaches the window.
        /// </summary>
        void OnGoldChange(PVSZFightPlayer player)
        {
            if (player.UserId == Framework.Instance.GetService().playerId)
            {
                _window.ShowEquipCurGold(player.Gold);
            }
        }

        void OnClickEquipItem(int unitId)
        {
            // Purchase is allowed when gold is at least the unit's needScore. For example, 50 gold
            // buys a unit costing 50 but not one costing 51, and the shortfall shows a tip
            // instead.
            if ((_state.Fsm.Owner.fightHandler.GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer).Gold >= ConfigTable.UnitRefMgr.Get(unitId).needScore)
            {
                // The buy panel is hidden before the action is sent.
                _window.view.buyequip_image.gameObject.SetActive(false);
                SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new BuyEquipAction((SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).MyActorId, unitId));
            }
            else
            {
                SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("金币不足");
            }
        }

        /// <summary>
        /// The drop point goes from screen to world coordinates through the main camera and then to
        /// a grid cell. The cell is rejected if it is occupied or outside the player's camp
        /// columns.
        /// </summary>
        void OnDrop(Eel.UGUI.DragWidget dw, UnityEngine.Vector2 screenPos)
        {
            UnityEngine.Vector3 worldPos = SingletonMonoBehaviour<GameMgr>.Instance.mainCamera.ScreenToWorldPoint(screenPos);
            UnityEngine.Vector2Int coord = SingletonMonoBehaviour<MapConfigInfo>.Instance.WorldToGrid(worldPos);

            if (fp != null)
            {
                if (!SingletonMonoBehaviour<MapConfigInfo>.Instance.IsPosEmpty(coord))
                {
                    SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("位置上有单位");
                    return;
                }

                // 添加阵营可用
                if (fp.camp == PVSZFightPlayer.Camp.A)
                {
                    // Camp A may place only in grid columns 1 and 2. For example, a drop on cell
                    // (3, 5) is refused.
                    if (coord.x != 1 && coord.x != 2)
                    {
                        SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非法位置");
                        return;
                    }
                }

                if (fp.camp == PVSZFightPlayer.Camp.B)
                {
                    // Camp B may place only in columns 14 and 15.
                    if (coord.x != 15 && coord.x != 14)
                    {
                        SingletonWindow<Eel.UGUI.TinyTip>.Instance.Open("非法位置");
                        return;
                    }
                }

                // The unit id is parsed from the dragged widget's GameObject name, so a name that
                // is not an integer makes int.Parse throw FormatException.
                SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new CreateAction(int.Parse(dw.name), coord.x, coord.y));
            }
        }

        /// <summary>
        /// The team, bean and plant-change buttons are hidden for every role. A teacher only sees
        /// the prepare countdowns. A Factory-control player gets the equipment shop with the Tong
        /// list and current gold, and other players get plant selection with dropping enabled.
        /// </summary>
        protected override void OnEnter()
        {
            _window.ShowTeamAButton(false);
            _window.ShowTeamBButton(false);
            _window.ShowBeanButton(false);

            _window.ShowPlantChange(false);

            fp = _state.Fsm.Owner.fightHandler.GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer;
            if (fp != null)
            {
                // 添加老师可用用的地方
                if (fp.IsTeacher == true)
                {
                    _window.view.preparetime_text.gameObject.SetActive(true);
                    _window.view.bigpreparetime_text.gameObject.SetActive(true);
                }
                else
                {
                    if (fp.Ctrl == PVSZFightPlayer.Control.Factory)
                    {
                        _window.view.selectplants_image.gameObject.SetActive(false);
                        _window.view.buyequip_image.gameObject.SetActive(true);

                        _window.view.preparetime_text.gameObject.SetActive(false);
                        _window.view.bigpreparetime_text.gameObject.SetActive(false);

                        _window.ShowEquipCurGold(fp.Gold);
                        _window.ShowSelectEquips(Eel.UGUI.PVSZFightWindow.EquipType.Tong);
                    }
                    else
                    {
                        _window.ShowSelectPlants();
                        _window.ShowDrop(true);
                    }
                }
            }
        }

        protected override void OnLeave()
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
            // The remaining seconds are rounded up. For example, a prepareTime of 30 and a
            // _state.time of 27.4 give 2.6, which shows as 3.
            SingletonWindow<Eel.UGUI.PVSZFightWindow>.Instance.RefleshPrepareCountDown(UnityEngine.Mathf.CeilToInt(ConfigTable.ConstantRefMgr.Get().prepareTime - _state.time));
        }

        /// <summary>
        /// When the local player's plant is created, the shop refreshes gold and switches to the
        /// Pen equipment list.
        /// </summary>
        void OnCreatePlant(int userId)
        {
            if (userId == Framework.Instance.GetService().playerId)
            {
                PVSZFightPlayer player = _state.Fsm.Owner.fightHandler.GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer;
                _window.ShowEquipCurGold(player.Gold);
                _window.ShowSelectEquips(Eel.UGUI.PVSZFightWindow.EquipType.Pen);
            }
        }
    }
}
