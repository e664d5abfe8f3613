/*
 * Exercises the "other" settings popup, sound muting across a restart, the debug panel and the
 * data import screen. Each test drives the game through typed commands on a `Session`, then checks
 * local storage, screen text, engine objects or files written to the persistent data folder. The
 * import test runs without a server and builds its own XML file and minimal .xlsx workbook, and
 * `WriteWorkbook` creates that workbook.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests {

	/// <summary>The settings screen, sound and its mute flags, the debug panel and the data import screen.</summary>
	public class SettingsTests {
		[Fact]
		public void SettingsSwitchRentAndNotificationShowHowToAndLeaderboardAndRenameThroughAReload() {
			using (Session s = Session.Saved("Taro")) {
				s.Do("wait 8", "tap FooterController.GoToOther", "wait 1");
				// A save that has just finished the tutorial shows a fight record of zero and
				// zero.
				Assert.Contains("PopupController/SalesPopup/NumberFight: 0勝0敗", s.Screen());
				// Buttons 2 and 3 switch rent mode and notifications to 0. Button 4 opens the
				// how-to pages.
				s.Do("tap SalesPopupController.GoToBtn2", "tap SalesPopupController.GoToBtn3", "tap SalesPopupController.GoToBtn4");
				Assert.Equal(0, LocalStorage.ModeRentUnit);
				Assert.Equal(0, LocalStorage.Notification);
				Assert.True(Session.One<TutorialController>().ImgHow.activeInHierarchy);
				// Going past the how-to page closes the tutorial object, and button 5 only logs a
				// leaderboard request.
				s.Do("tap TutorialController.TapToNext", "tap SalesPopupController.GoToBtn5");
				Assert.False(Session.One<TutorialController>().gameObject.activeSelf);
				Assert.Contains("ShowLeaderboardUI", s.Log);

				s.Do("tap SalesPopupController.GoToBtn6", "wait 2");
				// Button 6 (rename) goes back to the name entry screen after a reload.
				Assert.True(Session.One<LoadGameController>().OneTime.activeSelf);
				s.Do("type LoadGameController.InputName Jiro", "tap LoadGameController.InputNameDone", "wait 8");
				Assert.Equal("Jiro", LocalStorage.UserName);
				// Renaming changes the existing server account instead of creating a second one.
				Assert.Equal("Jiro", s.Server.Accounts.Single().Username);
				Assert.Contains("StartGameController/MaoObject/text: Jiro", s.Screen());
				// Reloading the scene must not leave a second `PopupController` behind.
				Assert.Single(Engine.Live<PopupController>(true));
				Assert.Equal(PlayMode.Prepair, AppMannager.Mode);
			}
		}

		[Fact]
		public void SoundFollowsTheMuteSwitchesWhichAreKeptInvertedAcrossARestart() {
			using (Session s = Session.Saved()) {
				s.Do("wait 8", "tap FooterController.GoToOther", "wait 1");
				SoundManager sound = SoundManager.Instance;
				Assert.Equal("bgm1", sound.BGMsource.clip.name);
				Assert.True(sound.BGMsource.isPlaying && !sound.BGMsource.mute);
				Assert.Contains(sound.SEsources, a => a.clip != null && a.clip.name == "tap_1" && !a.mute);

				// Buttons 0 and 1 store 1 in `MuteBGM` and `MuteSE` when they mute, and the audio
				// sources follow within 0.1 s.
				s.Do("tap SalesPopupController.GoToBtn0", "tap SalesPopupController.GoToBtn1", "wait 0.1");
				Assert.Equal(1, LocalStorage.MuteBGM);
				Assert.Equal(1, LocalStorage.MuteSE);
				Assert.True(sound.BGMsource.mute);
				Assert.All(sound.SEsources, a => Assert.True(a.mute));

				using (Session again = new Session(s)) {
					again.Do("wait 8", "tap FooterController.GoToOther", "wait 1");
					sound = SoundManager.Instance;
					Assert.True(sound.BGMsource.mute && sound.SEsources.All(a => a.mute));
					// After the restart, the music button shows sprite 7 of `ControlBtn`, the
					// muted look, because the saved flag was read back.
					Assert.Same(ResourcesManager.Instance.ControlBtn[7], Session.One<SalesPopupView>().Btn0.sprite);
					// Button 0 toggles only the music, so `MuteBGM` goes back to 0 while the sound
					// effects stay muted.
					again.Do("tap SalesPopupController.GoToBtn0", "wait 0.1");
					Assert.Equal(0, LocalStorage.MuteBGM);
					Assert.False(sound.BGMsource.mute);
					Assert.True(sound.SEsources[0].mute);
				}
			}
		}

		[Fact]
		public void DebugPanelButtonsWorkOnlyWhileItsFlagIsOn() {
			using (Session s = Session.Saved()) {
				// While the debug flag is off, these presses change nothing: stones stay at the
				// starting 10 and tickets at 5.
				s.Do("wait 8", "press ADD 魔石", "press ADD Tickket");
				Assert.Equal(10, LocalStorage.StoneMoney);
				Assert.Equal(5, LocalStorage.TicketMoney);

				s.Do("tap HeaderController.ControlDebug true", "press UNLOCK PET", "press ENDING", "press ADD 魔石", "press ADD Tickket");
				Assert.True(AppMannager.Instance.IsDebugPet && AppMannager.Instance.IsDebugEnding);
				// With the flag on, the stone button brings the header to 1000, and the ticket
				// button takes tickets from 5 to 25.
				Assert.Contains("PopupController/HeaderGame/ListNumberGame/NumberStone: 1000$", s.Screen());
				Assert.Equal(25, LocalStorage.TicketMoney);

				s.Do("tap HeaderController.ControlDebug false", "press ADD Tickket");
				// Once the flag is off again, a further ticket press adds nothing, and the
				// header's number list is hidden.
				Assert.Equal(25, LocalStorage.TicketMoney);
				HeaderController header = Session.One<HeaderController>();
				Assert.False(header.ListNumberGame.gameObject.activeSelf || header.textHideIgnoreHead.enabled);
			}
		}

		[Fact]
		public void ImportScreenShowsJsonThenXmlThenTheConvertedWorkbook() {
			using (Session s = new Session(server: false)) {
				s.Do("wait 1");
				string dir = Application.persistentDataPath;
				File.WriteAllText(Path.Combine(dir, "Levels.xml"), "<Root><Table><Row><Level>7</Level><Exp>30</Exp></Row></Table></Root>");
				WriteWorkbook(Path.Combine(dir, "UserLevel.xlsx"), "<row><c t=\"inlineStr\"><is><t>Exp</t></is></c></row><row><c><v>120</v></c></row>");
				UnityEngine.UI.Text shown = Session.One<ImportExcelView>().TextConten;

				s.Do("tap ImportExcelController.LoadJsonFromPersistentDataPath");
				// The bundled JSON data is listed one value per line, from 1 to 16.
				Assert.StartsWith("1\n1\n", shown.text);
				Assert.EndsWith("16\n16\n", shown.text);
				string json = shown.text;
				s.Do("type ImportExcelView.FileName Missing", "tap ImportExcelController.LoadXmlFromPersistentDataPath");
				// A file name that has no file behind it leaves the shown text unchanged.
				Assert.Equal(json, shown.text);
				s.Do("type ImportExcelView.FileName Levels", "tap ImportExcelController.LoadXmlFromPersistentDataPath");
				// Each loaded XML row adds its values in order: Level 7, then Exp 30.
				Assert.Equal(json + "7\n30\n", shown.text);

				s.Do("tap ImportExcelController.ConvertExcelAndShow");
				// Converting the workbook appends a JSON array and also writes UserLevel.json into
				// the same folder.
				Assert.StartsWith(json + "7\n30\n[", shown.text);
				Assert.Contains("\"Exp\": 120", shown.text);
				Assert.Contains("\"Exp\": 120", File.ReadAllText(Path.Combine(dir, "UserLevel.json")));
			}
		}

		/// <summary>A one-sheet .xlsx whose sheet holds the given rows.</summary>
		static void WriteWorkbook(string path, string rows) {
			// The Open XML namespace root shared by every part in the package.
			const string ns = "http://schemas.openxmlformats.org/";
			using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create)) {
				// The array alternates entry name and entry content. The first row of data holds
				// the header cell as an inline string, so it needs no shared-strings part.
				string[] parts = {
					"[Content_Types].xml", "<Types xmlns=\"" + ns + "package/2006/content-types\"><Default Extension=\"xml\" ContentType=\"application/xml\"/></Types>",
					"_rels/.rels", "<Relationships xmlns=\"" + ns + "package/2006/relationships\"><Relationship Id=\"r1\" Type=\"" + ns + "officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
					"xl/workbook.xml", "<workbook xmlns=\"" + ns + "spreadsheetml/2006/main\" xmlns:r=\"" + ns + "officeDocument/2006/relationships\"><sheets><sheet name=\"S\" sheetId=\"1\" r:id=\"r1\"/></sheets></workbook>",
					"xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + ns + "package/2006/relationships\"><Relationship Id=\"r1\" Type=\"" + ns + "officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
					"xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + ns + "spreadsheetml/2006/main\"><sheetData>" + rows + "</sheetData></worksheet>"
				};
				// The loop steps by 2 because each name is followed by its content.
				for (int i = 0; i < parts.Length; i += 2) {
					using (StreamWriter w = new StreamWriter(zip.CreateEntry(parts[i]).Open())) {
						w.Write(parts[i + 1]);
					}
				}
			}
		}
	}
}
