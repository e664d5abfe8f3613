// The scene "GamePlay": the game's root objects, the prefabs its pools spawn, the fixed-size
// lists the code indexes, where the battlefield's cells and fixed pieces stand and which objects
// carry colliders, the named audio clips, the blank sprites of ResourcesManager and the popups'
// scale-in clip. Scene content only. Every other serialized reference is filled by the engine
// stand-in's scene loading; where two fields must name the same object, they are set here.
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidAudioBypass;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host {

	public static class GameScene {
		public const string Name = "GamePlay";

		static readonly string[] SoundEffects = {
			"tap_1", "tap_2", "window", "buy", "attack_0", "attack_1", "attack_2", "attack_3", "attack_miss", "trap_put",
			"trap_0", "trap_1", "door_open", "heal", "magic_fire", "magic_wind", "run", "die_0", "die_1", "die_2",
			"levelup", "eat", "flame", "gacha", "gameclear", "gameover", "nekko", "pow", "training", "training_h", "zombie"
		};

		// Where the floors lie (0 is the ground) and where the cells of an even floor stand, left to
		// right; odd floors run right to left (EnemyController.listPosToStop).
		static readonly float[] FloorY = { 351f, 159f, 2f, -155f, -311f };
		static readonly float[] CellX = { -270f, -202f, -135f, -68f, 0f, 68f, 135f, 202f, 270f };

		public static void Register() {
			Engine.RegisterScene(Name, Build);
			Engine.RegisterContacts(Contacts.Touching);
			// The popups' scale-in: its events grow the popup to full size, then let the tutorial go on.
			Engine.RegisterClip("PopupIdle", 0.5f, (0.5f, "ChangeZoomScale", 1f), (0.5f, "FinishScale", null));
			// References that hold what the game finds at run time; the scene leaves them empty.
			Engine.LeaveUnset(typeof(AreaStairController), "enemyController", "bossController");
			Engine.LeaveUnset(typeof(FloorController), "enemyController", "unitController", "bossController", "petController");
			Engine.LeaveUnset(typeof(FloorZeroController), "enemyController", "unitController", "saleController");
			Engine.LeaveUnset(typeof(BossController), "enemyTouch");
			Engine.LeaveUnset(typeof(EnemyController), "trapFront", "RoomSkillEnemy9", "roomLock");
			Engine.LeaveUnset(typeof(EnemyOntrigger), "enemyController", "unitTransform", "Ghost");
			Engine.LeaveUnset(typeof(EnemyAttackController), "enemyController");
			Engine.LeaveUnset(typeof(UnitAttackController), "enemy");
			Engine.LeaveUnset(typeof(RootSkillController), "enemyBelow");
			Engine.LeaveUnset(typeof(UnitController), "victimOfUnit19", "victimOfZombie", "trapsnow");
			Engine.LeaveUnset(typeof(UnitOntrigger), "enemyTransform");
		}

		static void Build() {
			Transform prefabs = Inactive("Prefabs", null);
			Prefabs body = new Prefabs(prefabs);

			new GameObject("AppMannager").AddComponent<AppMannager>();
			Resources(new GameObject("ResourcesManager").AddComponent<ResourcesManager>());
			new GameObject("LoadJsonGameData").AddComponent<LoadJsonGameData>();
			new GameObject("IAPComboManager").AddComponent<IAPComboManager>();
			Sound(new GameObject("SoundManager"));
			AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
			GoogleConnect google = new GameObject("GoogleConnect").AddComponent<GoogleConnect>();
			AppMannager.Instance.adsManager = ads;
			AppMannager.Instance.googleConnect = google;
			new GameObject("ImportExcelController").AddComponent<ImportExcelController>();

			StartGameController start = new GameObject("StartGameController").AddComponent<StartGameController>();
			start.BodyGame = Body(new GameObject("BodyController").AddComponent<BodyController>(), body);
			start.ShareTwitter = Inactive("ShareTwitter", null).gameObject;
			start.ShareTwitter.AddComponent<ShareTwitterController>();
			start.RecruitObject = Inactive("RecruitObject", start.transform).gameObject;
			start.MaoObject = Boss(Make<BossController>("MaoObject", start.transform));
			// Shown by ShowMaoForStartGame once the game has loaded.
			start.MaoObject.gameObject.SetActive(false);
			// The pet stands on floor 4, cell 7, beside the demon lord; the salesman on the ground's
			// last cell; the fire dragon's breath over the cells before the pet.
			start.PetObject = Pet(Make<PetController>("PetObject", start.transform), body);
			At(start.PetObject, CellX[7], FloorY[4]);
			start.PetObject.gameObject.AddComponent<BoxCollider2D>();
			start.PetObject.gameObject.SetActive(false);
			start.SaleObject = Make<SaleController>("SaleObject", start.transform);
			Set(start.SaleObject, "animationDamge", body.Damage);
			At(start.SaleObject, CellX[8], FloorY[0]);
			start.SaleObject.gameObject.AddComponent<BoxCollider2D>();
			start.SaleObject.gameObject.SetActive(false);
			start.SaleObject.gameObject.tag = "Sale";
			start.fireDragon = Make<FireDragon>("FireDragon", start.transform);
			start.fireDragon.gameObject.AddComponent<Image>();
			At(start.fireDragon, (CellX[1] + CellX[6]) / 2, FloorY[4]);
			start.fireDragon.gameObject.AddComponent<BoxCollider2D>();
			start.fireDragon.gameObject.SetActive(false);
			start.ListFloorZero = Many<FloorZeroController>(9, "FloorZero", start.transform, "Floor0");
			start.stair1 = Many<FloorController>(9, "Floor1-", start.transform, "Floor1");
			start.stair2 = Many<FloorController>(9, "Floor2-", start.transform, "Floor2");
			start.stair3 = Many<FloorController>(9, "Floor3-", start.transform, "Floor3");
			start.stair4 = Many<FloorController>(9, "Floor4-", start.transform, "Floor4");
			start.stair_one = Many<AreaStairController>(3, "Stair1-", start.transform, "Stair");
			start.stair_two = Many<AreaStairController>(3, "Stair2-", start.transform, "Stair");
			start.stair_three = Many<AreaStairController>(3, "Stair3-", start.transform, "Stair");
			start.stair_four = Many<AreaStairController>(3, "Stair4-", start.transform, "Stair");
			// As set in the editor: each floor tile knows its stair (1-4), each stair tile its step.
			List<FloorController>[] floors = { start.stair1, start.stair2, start.stair3, start.stair4 };
			List<AreaStairController>[] stairs = { start.stair_one, start.stair_two, start.stair_three, start.stair_four };
			for (int i = 0; i < 4; i++) {
				floors[i].ForEach(f => f.Stair = i + 1);
				for (int j = 0; j < stairs[i].Count; j++) {
					stairs[i][j].indexStair = j;
				}
			}
			// The cells of each floor, and the stair from floor i down to floor i + 1 at that floor's
			// last cell, its steps evenly between the two floors.
			for (int i = 0; i < 9; i++) {
				Tile(start.ListFloorZero[i], X(0, i), FloorY[0]);
				for (int floor = 1; floor <= 4; floor++) {
					Tile(floors[floor - 1][i], X(floor, i), FloorY[floor]);
				}
			}
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < stairs[i].Count; j++) {
					Tile(stairs[i][j], X(i, 8), FloorY[i] + (FloorY[i + 1] - FloorY[i]) * (j + 1) / (stairs[i].Count + 1));
				}
			}

			LoadGameController load = new GameObject("LoadGameController").AddComponent<LoadGameController>();
			load.OneTime = Inactive("OneTime", load.transform).gameObject;
			load.InputName = Make<InputField>("InputName", load.OneTime.transform);

			if (Engine.Live<PopupController>(true).Count == 0) {
				Popups(new GameObject("PopupController").AddComponent<PopupController>(), body);
			}
		}

		static float X(int floor, int cell) {
			return floor % 2 == 0 ? CellX[cell] : -CellX[cell];
		}

		static bool Under(Transform t, Transform root) {
			while (t != null && t != root) {
				t = t.parent;
			}
			return t == root;
		}

		static void At(Component c, float x, float y) {
			c.transform.localPosition = new Vector3(x, y, 0);
		}

		static void Tile(Component cell, float x, float y) {
			At(cell, x, y);
			cell.gameObject.AddComponent<BoxCollider2D>();
		}

		/// <summary>A child of its own carrying the component and a collider, under that tag.</summary>
		static T Touching<T>(string name, Transform parent, string tag) where T : Component {
			T made = Make<T>(name, parent);
			made.gameObject.AddComponent<BoxCollider2D>();
			if (tag != null) {
				made.gameObject.tag = tag;
			}
			return made;
		}

		/// <summary>
		/// Each popup's scale-in (a PopupAnimation field of its controller) is an object of its own
		/// whose Animator plays the clip, so the clip's events reach the PopupAnimation.
		/// </summary>
		static void Animated(Transform popups) {
			foreach (Component popup in Engine.Live(typeof(MonoBehaviour), true).Where(c => Under(c.transform, popups)).ToList()) {
				foreach (System.Reflection.FieldInfo field in popup.GetType().GetFields().Where(f => f.FieldType == typeof(PopupAnimation))) {
					PopupAnimation animation = Make<PopupAnimation>(field.Name, popup.transform);
					animation.PopupAnimator = animation.gameObject.AddComponent<Animator>();
					field.SetValue(popup, animation);
				}
			}
		}

		// ---- the popups, header and footer: kept across scene loads with PopupController ----

		static void Popups(PopupController popups, Prefabs body) {
			Transform p = popups.transform;
			Transform prefabs = Inactive("Prefabs", p);
			// Kept with the popups: its login token still serves the rename after the scene reloads.
			Make<APINetwork>("APINetwork", p);
			foreach (string name in new[] { "BgBlack", "BgBlackFull", "BgWhiteFull" }) {
				typeof(PopupController).GetField(name).SetValue(popups, Make<Image>(name, p));
				((Image)typeof(PopupController).GetField(name).GetValue(popups)).gameObject.SetActive(false);
			}

			HeaderController header = Make<HeaderController>("HeaderGame", p);
			header.changeSpeed = Make<ButtonSpeed>("changeSpeed", header.transform);
			header.changeSpeed.gameObject.AddComponent<Image>();
			// The debug panel's hidden texts, each on an image that ControlDebug fades.
			header.textHide = Make<Text>("textHide", Make<Image>("DebugImage", header.transform).transform);
			header.textHideIgnoreHead = Make<Text>("textHideIgnoreHead", Make<Image>("DebugImageIgnoreHead", header.transform).transform);
			header.gameObject.SetActive(false);
			popups.HeaderGame = header;

			FooterController footer = Make<FooterController>("FooterGame", p);
			FooterView view = footer.GetComponent<FooterView>();
			view.slider0 = DeckSlider("slider0", footer.transform);
			view.slider1 = DeckSlider("slider1", footer.transform);
			view.slider2 = DeckSlider("slider2", footer.transform);
			view.slider3 = DeckSlider("slider3", footer.transform);
			view.slider4 = DeckSlider("slider4", footer.transform);
			view.slider5 = DeckSlider("slider5", footer.transform);
			footer.BallPrefab = Prefab<BallController>("Ball", prefabs).gameObject;
			footer.NumberUnlockPrefab = Prefab<NumberUnlockController>("NumberUnlock", prefabs).gameObject;
			footer.ListNumberUnlockController = Many<NumberUnlockController>(6, "NumberUnlock", footer.transform, null);
			footer.gameObject.SetActive(false);
			popups.FooterGame = footer;

			popups.EnemyFirst = Make<EnemyFirstController>("EnemyFirst", p);
			popups.EnemyFirst.EnemyIcon = Make<EnemyAnimation>("EnemyIcon", popups.EnemyFirst.transform);
			popups.EnemyFirst.EnemyIcon.gameObject.AddComponent<Image>();
			popups.EnemyFirst.gameObject.SetActive(false);

			popups.StonePopup = Closed<BuyStonePopup>("StonePopup", p);
			popups.SelectUnitPopup = Closed<SelectUnitController>("SelectUnitPopup", p);
			popups.RoomPopup = Closed<RoomPopupController>("RoomPopup", p);
			popups.RoomPopup.BossIcon = Mao("BossIcon", popups.RoomPopup.transform);
			// The training result opens only when a ticket is spent.
			popups.RoomPopup.UnitTrainObject = Closed<UnitTrainController>("UnitTrainObject", popups.RoomPopup.transform);
			popups.NotificationPopup = Closed<NotificationPopupController>("NotificationPopup", p);
			NotificationPopupView notification = popups.NotificationPopup.GetComponent<NotificationPopupView>();
			notification.BlackIcon = Make<Image>("BlackIcon", notification.transform).gameObject;
			// The text and the two buttons are objects of their own (the one-button notice hides "Yes").
			notification.RectTransText = Rect("Text", notification.transform);
			notification.RectTransClose = Rect("Close", notification.transform);
			notification.RectTransYes = Rect("Yes", notification.transform);
			popups.TrapPopup = Closed<TrapPopupController>("TrapPopup", p);
			popups.SalesPopup = Closed<SalesPopupController>("SalesPopup", p);
			popups.ResultGamePopup = Closed<ShowResultController>("ResultGamePopup", p);
			popups.ResultGamePopup.UnitDiePrefab = Prefab<UnitDieController>("UnitDie", prefabs).gameObject;
			popups.ResultGamePopup.UnitSearchPrefab = Prefab<UnitSearchController>("UnitSearch", prefabs).gameObject;
			popups.RoomShow = Closed<RoomSelectPopupController>("RoomShow", p);
			popups.RoomShow.RoomPrefab = Prefab<RoomShowController>("RoomShow", prefabs).gameObject;
			popups.LevelShow = Closed<LevelShowController>("LevelShow", p);
			popups.LevelShow.LevelObjectPrefab = Prefab<LevelObjectController>("LevelObject", prefabs).gameObject;
			// Its own object: left to the engine, it would name PopupController's own transform,
			// which the "bury the dead" screen hides.
			popups.GraveParent = Rect("GraveParent", p);
			popups.GraveShow = Closed<GraveShowController>("GraveShow", p);
			popups.GraveShow.TombPrefab = Prefab<TombController>("Tomb", prefabs).gameObject;
			popups.GraveShow.UnitTombPrefab = Prefab<UnitTombController>("UnitTomb", prefabs).gameObject;
			popups.StartPopup = Closed<StartGamePopupController>("StartPopup", p);
			popups.PetPopup = Closed<PetPopupController>("PetPopup", p);
			Transform pets = popups.PetPopup.transform;
			popups.PetPopup.Pet1 = Pet(Make<PetController>("Pet1", pets), body);
			popups.PetPopup.Pet2 = Pet(Make<PetController>("Pet2", pets), body);
			popups.PetPopup.Pet3 = Pet(Make<PetController>("Pet3", pets), body);
			popups.PetPopup.Pet4 = Pet(Make<PetController>("Pet4", pets), body);
			popups.PetPopup.Pet5 = Pet(Make<PetController>("Pet5", pets), body);
			popups.PausePopup = Closed<PausePopupController>("PausePopup", p);
			popups.UnitFriendPopup = Closed<UnitFriendPopupController>("UnitFriendPopup", p);
			popups.UnitFriendPopup.ListUnitFriend = Many<UnitFriendController>(6, "UnitFriend", popups.UnitFriendPopup.transform, null);
			popups.getCoinPopup = Closed<PopupGetCoinRentUnit>("getCoinPopup", p);
			popups.watcher = Closed<WatcherController>("watcher", p);
			popups.watcher.ListEnemyWatch = Many<EnemyWatchController>(19, "EnemyWatch", popups.watcher.transform, null);
			foreach (EnemyWatchController slot in popups.watcher.ListEnemyWatch) {
				slot.gameObject.AddComponent<Image>();
			}
			popups.TipInGame = Closed<Text>("TipInGame", p);
			popups.tutorial = Closed<TutorialController>("tutorial", p);
			// The how-to image opens only from the settings.
			popups.tutorial.ImgHow = Inactive("ImgHow", popups.tutorial.transform).gameObject;

			ShowTextEndController ending = Closed<ShowTextEndController>("Ending", p);
			ending.gameObject.AddComponent<Image>();
			ending.listText = new List<GameObject>();
			for (int i = 0; i < 3; i++) {
				Text line = Make<Text>("Text" + i, ending.transform);
				line.text = "・・・";
				line.gameObject.SetActive(false);
				ending.listText.Add(line.gameObject);
			}
			popups.Ending = ending.gameObject;
			ListUnitEndController marching = Closed<ListUnitEndController>("ListUnitEnding", p);
			marching.listUnit = Many<UnitEndingController>(3, "UnitEnding", marching.transform, null);
			foreach (UnitEndingController unit in marching.listUnit) {
				unit.gameObject.AddComponent<Image>();
				unit.sprites = Blanks("UnitEnding", 2);
			}
			popups.ListUnitEnding = marching.gameObject;
			Animated(p);
		}

		static Slider DeckSlider(string name, Transform parent) {
			Slider slider = Make<Slider>(name, parent);
			slider.gameObject.AddComponent<Reload>().slider = slider;
			return slider;
		}

		// ---- the body: rooms, floors, graves and what the battle spawns ----

		/// <summary>The prefabs the pools of the body, the units, the enemies and the pets spawn.</summary>
		class Prefabs {
			public readonly DamgeAnimation Damage;
			public readonly DeadAnimation Dead;
			public readonly GameObject PetAttack;
			public readonly EnemyController Enemy;
			public readonly UnitController Unit;
			public readonly Transform Root;

			public Prefabs(Transform root) {
				Root = root;
				Damage = Prefab<DamgeAnimation>("Damage", root);
				Dead = Prefab<DeadAnimation>("Dead", root);
				Dead.damgeAni = Damage;
				PetAttack = Prefab<PetAttack>("PetAttack", root).gameObject;
				PetAttack.AddComponent<Image>();
				PetAttack.AddComponent<BoxCollider2D>();
				PetAttack.GetComponent<PetAttack>().spriteAttack = Blanks("PetAttack", 5);

				Enemy = Prefab<EnemyController>("Enemy", root);
				EnemyAnimation icon = Make<EnemyAnimation>("EnemyIcon", Enemy.transform);
				icon.gameObject.AddComponent<Image>();
				icon.gameObject.AddComponent<CircleCollider2D>();
				Enemy.GetComponent<EnemyView>().EnemyIcon = icon;
				// The hero's body, which blows, shots and traps hit, and the small collider that tells
				// which cell it stands in.
				Enemy.enemyOntrigger = Touching<EnemyOntrigger>("EnemyOntrigger", Enemy.transform, "Enemy");
				EnemySpace space = Make<EnemySpace>("EnemySpace", Enemy.transform);
				space.gameObject.AddComponent<CircleCollider2D>();
				space.gameObject.tag = "EnemySpace";
				Enemy.AttackPrefab = Touching<EnemyAttackController>("EnemyAttack", root, "EnemyAttack").gameObject;
				Set(Enemy, "SkillEnemy", Touching<EnemySkillController>("EnemySkill", root, null).gameObject);
				Set(Enemy, "animationDamge", Damage);
				Set(Enemy, "deadAnimation", Dead);

				// The unit's body and the collider that tells its cell lie on its background, so a
				// unit gone back into its room leaves its cell.
				Unit = Prefab<UnitController>("Unit", root);
				Unit.UnitBG = Make<Image>("UnitBG", Unit.transform).gameObject;
				Unit.unitOntrigger = Touching<UnitOntrigger>("UnitOntrigger", Unit.UnitBG.transform, "Unit");
				Touching<UnitSpace>("UnitSpace", Unit.UnitBG.transform, "UnitSpace");
				Unit.SkillOfGhost = Touching<Image>("SkillOfGhost", Unit.transform, "SkillOfGhost").gameObject;
				Unit.SkillOfGhost.SetActive(false);
				Unit.AttackPrefab = Touching<UnitAttackController>("UnitAttack", root, null).gameObject;
				Unit.RetryPrefab = Touching<RetrySkillController>("RetrySkill", root, "Skill").gameObject;
				Unit.TrapSnow = Touching<TrapSnow>("TrapSnow", root, "Trap").gameObject;
				Unit.animationDamge = Damage;
				Set(Unit, "deadAnimation", Dead);
			}
		}

		static BodyController Body(BodyController body, Prefabs prefabs) {
			Transform root = prefabs.Root;
			body.TombPrefab = Prefab<TombController>("Tomb", root).gameObject;
			body.FirePrefab = Prefab<FireController>("Fire", root).gameObject;
			body.StairPrefab = Prefab<StairController>("Stair", root).gameObject;
			body.UnitPrefab = prefabs.Unit.gameObject;
			body.RoomPrefab = Prefab<RoomController>("Room", root).gameObject;
			body.RoomPrefab.AddComponent<BoxCollider2D>();
			body.RoomPrefab.tag = "Room";
			body.EnemyPrefab = prefabs.Enemy.gameObject;
			body.AreaTrapPrefab = Touching<AreaTrapController>("AreaTrap", root, null).gameObject;
			body.AreaTrapPrefab.AddComponent<Image>();
			body.TrapRopePrefab = Prefab<TrapRopeController>("TrapRope", root).gameObject;
			body.TrapRopePrefab.AddComponent<BoxCollider2D>();
			body.TrapRopePrefab.AddComponent<CircleCollider2D>();
			body.TrapRopePrefab.tag = "TrapRope";
			body.AreaEnemyPrefab = Touching<AreaEnemyController>("AreaEnemy", root, null).gameObject;
			body.AreaEnemyPrefab.AddComponent<Image>();
			body.TrapEnemyPrefab = Touching<TrapEnemyController>("TrapEnemy", root, "Trap").gameObject;
			body.UnitTombPrefab = Touching<UnitTombController>("UnitTomb", root, "UnitGrave").gameObject;
			body.MissSkillPrefab = Touching<MissSkillController>("MissSkill", root, "Trap").gameObject;
			// Not a trap: heroes walk under it, and it strikes them.
			body.RootSkillPrefab = Touching<RootSkillController>("RootSkill", root, null).gameObject;
			return body;
		}

		static BossController Boss(BossController boss) {
			// He starts on the last tile of the lowest floor (StartGameController.START_POS_MAO).
			boss.CurrentStair = 4;
			boss.IndexSpace = 8;
			// Where he goes back to from the floor ends: the holder he stands in.
			boss.parentBoss = boss.transform.parent;
			boss.GetComponent<BossView>().BossIcon = Mao("BossIcon", boss.transform);
			boss.text = Make<Text>("text", boss.transform).gameObject;
			boss.textRecruit = Make<Text>("textRecruit", boss.transform).gameObject;
			Touching<MaoSpace>("MaoSpace", boss.transform, "MaoSpace");
			Touching<BossOntrigger>("BossOntrigger", boss.transform, "Mao");
			return boss;
		}

		static MaoAnimation Mao(string name, Transform parent) {
			MaoAnimation mao = Make<MaoAnimation>(name, parent);
			mao.ImgMao = mao.gameObject.AddComponent<Image>();
			return mao;
		}

		static PetController Pet(PetController pet, Prefabs prefabs) {
			pet.gameObject.tag = "Pet";
			pet.petAttack = prefabs.PetAttack;
			pet.petAnimation = Make<PetAnimation>("petAnimation", pet.transform);
			pet.petAnimation.gameObject.AddComponent<Animator>();
			pet.animationDamge = prefabs.Damage;
			Set(pet, "deadAnimation", prefabs.Dead);
			return pet;
		}

		// ---- audio and art ----

		static void Sound(GameObject go) {
			go.AddComponent<BypassAudioManager>();
			SoundManager sound = go.AddComponent<SoundManager>();
			foreach (string name in new[] { SoundName.BGM1, SoundName.BGM2, SoundName.BGM3 }) {
				sound.BGM.Add(new AudioClip { name = name });
			}
			foreach (string name in SoundEffects) {
				// Not on Android: the effects play through the engine's audio sources.
				sound.SE.Add(new GaltatoAudioClip { AudioFile = new AudioClip { name = name }, AudioFilePath = name + ".ogg", IsLoadToMemory = false });
			}
		}

		/// <summary>Blank placeholder sprites, one for each item of the data (there is no art).</summary>
		static void Resources(ResourcesManager r) {
			r.UnitList = Fill(19, i => new UnitResources {
				UnitLevel = Fill(4, j => new UnitLevelResources { UnitImg01 = Blank("Unit"), UnitImg02 = Blank("Unit") }),
				Skill = Blanks("UnitSkill", 4), UnitWindow = Blank("UnitWindow"), Attack = Blank("UnitAttack")
			});
			r.EnemyList = Fill(13, i => new EnemyResources { EnemyStair = Fill(8, j => new EnemyStairResources { EnemyIcon = Blanks("Enemy", 3) }) });
			r.TrapList = Fill(6, i => new TrapResources {
				AreLevel = Blank("TrapArea"),
				ListIconTrap = new List<AnimationTrap>(Fill(8, j => new AnimationTrap { IconTrap = Blanks("Trap", 2) }))
			});
			r.DeckList = Fill(6, i => new DeckResources { Deck = Blanks("Deck", 3) });
			r.BallList = new BallResources { Black = Blank("BallBlack"), Red = Blank("BallRed") };
			r.PetList = Fill(5, i => new PetResources { Pet = Blanks("Pet", 4), Attack = Blanks("PetAttack", 4), Skill = Blanks("PetSkill", 5) });
			r.MaoList = Fill(1, i => new MaoResources { MaoIcon = Blanks("Mao", 3) });
			r.FireList = Fill(2, i => new FireResources { FireBg = Blank("FireBg"), FireIcon = Blanks("Fire", 3) });
			r.SaleList = Fill(6, i => new SaleResources { SaleIcon = Blanks("Sale", 2), SaleLogo = Blank("SaleLogo") });
			r.ResultList = new ResultResources { Win = Blank("Win"), Lose = Blank("Lose") };
			r.TombList = Fill(2, i => new TombResources { Normal = Blank("Tomb"), Hight = Blank("TombHight") });
			r.EnemyAttackList = Fill(4, i => new EnemyAttackResources { AttackIcon = Blanks("EnemyAttack", 2) });
			r.ButtonColorList = new ButtonColorResources { ButtonGray = Blank("ButtonGray"), ButtonRed = Blank("ButtonRed") };
			r.ControlBtn = Blanks("ControlBtn", 8);
			r.ArrowList = Blanks("Arrow", 2);
			r.DoorList = Blanks("Door", 2);
			r.ChangeSpeed = Blanks("ChangeSpeed", 2);
			r.LockList = Blanks("Lock", 2);
			r.LevelUpEffect = Blanks("LevelUpEffect", 2);
			r.OtherList = Blanks("Other", 2);
			r.LevelList = Blanks("Level", 2);
			r.FloorList = Blanks("Floor", 6);
			r.BedList = Blanks("Bed", 6);
			r.TVList = Blanks("TV", 6);
			r.WindownList = Blanks("Windown", 2);
			r.WarmAndWetList = Blanks("WarmAndWet", 3);
			r.AirFreshList = Blanks("AirFresh", 2);
			r.GaChaList = Blanks("GaCha", 2);
			r.BoxGaChaList = Blanks("BoxGaCha", 2);
			r.StairList = Blanks("Stair", 8);
			r.RankList = Blanks("Rank", 6);
		}

		static T[] Fill<T>(int count, Func<int, T> make) {
			T[] items = new T[count];
			for (int i = 0; i < count; i++) {
				items[i] = make(i);
			}
			return items;
		}

		static Sprite Blank(string name) {
			return new Sprite { name = name };
		}

		static Sprite[] Blanks(string name, int count) {
			return Fill(count, i => Blank(name + i));
		}

		// ---- building blocks ----

		/// <summary>Sets a private serialized field, as the editor does.</summary>
		static void Set(object target, string field, object value) {
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		static T Make<T>(string name, Transform parent) where T : Component {
			GameObject go = new GameObject(name);
			if (parent != null) {
				go.transform.SetParent(parent, false);
			}
			return go.AddComponent<T>();
		}

		/// <summary>
		/// An object of its own for a RectTransform field, which the engine would otherwise fill with
		/// the owner's own transform.
		/// </summary>
		static RectTransform Rect(string name, Transform parent) {
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return (RectTransform)go.transform;
		}

		/// <summary>A popup's root: it opens itself when called.</summary>
		static T Closed<T>(string name, Transform parent) where T : Component {
			T popup = Make<T>(name, parent);
			popup.gameObject.SetActive(false);
			return popup;
		}

		static Transform Inactive(string name, Transform parent) {
			GameObject go = new GameObject(name);
			if (parent != null) {
				go.transform.SetParent(parent, false);
			}
			go.SetActive(false);
			return go.transform;
		}

		/// <summary>A prefab: kept under an inactive holder, so only its spawned copies run.</summary>
		static T Prefab<T>(string name, Transform holder) where T : Component {
			return Make<T>(name, holder);
		}

		static List<T> Many<T>(int count, string name, Transform parent, string tag) where T : Component {
			List<T> items = new List<T>();
			for (int i = 0; i < count; i++) {
				T item = Make<T>(name + i, parent);
				if (tag != null) {
					item.gameObject.tag = tag;
				}
				items.Add(item);
			}
			return items;
		}
	}
}
