using UnityEngine;
using System.Collections.Generic;

public class InputEnemyData
{
	#region data for testing on the inspector
	/// <summary>
	/// Indexed by enemy type minus 1: row N holds EnemyID N + 1, and the stage table's phase values
	/// are these 1-based ids. Ids 1 to 3 are the hero party (their shown name comes from
	/// ListNameBrave), 9 is the thief, 6, 7 and 10 fire from range, 12 changes form and 13 is the
	/// boss (its shown name comes from GetNameBoss). The tutorial fights rows 8 and 3.
	/// </summary>
	public static List<EnemyData> ListEnemyData = new List<EnemyData> () {
		new EnemyData (1, EnemyType.EnemyType01, "勇者", EnemyPerforType.Normal, 6, DefenseType.C, 50, 2, 0, 2),
		new EnemyData (2, EnemyType.EnemyType02, "戦士", EnemyPerforType.Normal, 5, DefenseType.B, 70, 2, 0, 2),
		new EnemyData (3, EnemyType.EnemyType03, "武闘家", EnemyPerforType.Normal, 8, DefenseType.C, 40, 2, 0, 2),
		new EnemyData (4, EnemyType.EnemyType04, "剣士", EnemyPerforType.Normal, 7, DefenseType.C, 45, 2, 0, 2),
		new EnemyData (5, EnemyType.EnemyType05, "ドワーフ", EnemyPerforType.Normal, 6, DefenseType.B, 60, 2, 0, 2),
		new EnemyData (6, EnemyType.EnemyType06, "魔法使い", EnemyPerforType.Normal, 6, DefenseType.D, 30, 3, 3, 2),
		new EnemyData (7, EnemyType.EnemyType07, "風術師", EnemyPerforType.Normal, 5, DefenseType.D, 35, 3, 2, 2),
		new EnemyData (8, EnemyType.EnemyType08, "僧侶", EnemyPerforType.Normal, 3, DefenseType.C, 45, 2, 0, 3),
		// The tutorial takes 80 off this enemy's HP, so its stage 1 HP must stay above 80.
		new EnemyData (9, EnemyType.EnemyType09, "盗賊", EnemyPerforType.Normal, 4, DefenseType.C, 90, 2, 0, 3),
		new EnemyData (10, EnemyType.EnemyType10, "弓使い", EnemyPerforType.Normal, 5, DefenseType.C, 35, 3, 4, 2),
		new EnemyData (11, EnemyType.EnemyType11, "吟遊詩人", EnemyPerforType.Normal, 3, DefenseType.C, 40, 2, 0, 3),
		new EnemyData (12, EnemyType.EnemyType12, "獣化戦士", EnemyPerforType.Normal, 8, DefenseType.B, 70, 2, 0, 3),
		new EnemyData (13, EnemyType.EnemyType13, "聖騎士", EnemyPerforType.Normal, 10, DefenseType.A, 160, 2, 0, 5)
	};

	/// <summary>
	/// The hero party's name for each scene, numbered across stages: scene = (stage - 1) * 8 +
	/// scene, so 1 to 128. One party per stage.
	/// </summary>
	public static List<NameBrave> ListNameBrave = new List<NameBrave> () {
		new NameBrave (1, "アレン一行"),
		new NameBrave (2, "アレン一行"),
		new NameBrave (3, "アレン一行"),
		new NameBrave (4, "アレン一行"),
		new NameBrave (5, "アレン一行"),
		new NameBrave (6, "アレン一行"),
		new NameBrave (7, "アレン一行"),
		new NameBrave (8, "アレン一行"),
		new NameBrave (9, "ベルク一行"),
		new NameBrave (10, "ベルク一行"),
		new NameBrave (11, "ベルク一行"),
		new NameBrave (12, "ベルク一行"),
		new NameBrave (13, "ベルク一行"),
		new NameBrave (14, "ベルク一行"),
		new NameBrave (15, "ベルク一行"),
		new NameBrave (16, "ベルク一行"),
		new NameBrave (17, "カイル一行"),
		new NameBrave (18, "カイル一行"),
		new NameBrave (19, "カイル一行"),
		new NameBrave (20, "カイル一行"),
		new NameBrave (21, "カイル一行"),
		new NameBrave (22, "カイル一行"),
		new NameBrave (23, "カイル一行"),
		new NameBrave (24, "カイル一行"),
		new NameBrave (25, "ダリオ一行"),
		new NameBrave (26, "ダリオ一行"),
		new NameBrave (27, "ダリオ一行"),
		new NameBrave (28, "ダリオ一行"),
		new NameBrave (29, "ダリオ一行"),
		new NameBrave (30, "ダリオ一行"),
		new NameBrave (31, "ダリオ一行"),
		new NameBrave (32, "ダリオ一行"),
		new NameBrave (33, "エリク一行"),
		new NameBrave (34, "エリク一行"),
		new NameBrave (35, "エリク一行"),
		new NameBrave (36, "エリク一行"),
		new NameBrave (37, "エリク一行"),
		new NameBrave (38, "エリク一行"),
		new NameBrave (39, "エリク一行"),
		new NameBrave (40, "エリク一行"),
		new NameBrave (41, "フリッツ一行"),
		new NameBrave (42, "フリッツ一行"),
		new NameBrave (43, "フリッツ一行"),
		new NameBrave (44, "フリッツ一行"),
		new NameBrave (45, "フリッツ一行"),
		new NameBrave (46, "フリッツ一行"),
		new NameBrave (47, "フリッツ一行"),
		new NameBrave (48, "フリッツ一行"),
		new NameBrave (49, "ギルバート一行"),
		new NameBrave (50, "ギルバート一行"),
		new NameBrave (51, "ギルバート一行"),
		new NameBrave (52, "ギルバート一行"),
		new NameBrave (53, "ギルバート一行"),
		new NameBrave (54, "ギルバート一行"),
		new NameBrave (55, "ギルバート一行"),
		new NameBrave (56, "ギルバート一行"),
		new NameBrave (57, "ハンス一行"),
		new NameBrave (58, "ハンス一行"),
		new NameBrave (59, "ハンス一行"),
		new NameBrave (60, "ハンス一行"),
		new NameBrave (61, "ハンス一行"),
		new NameBrave (62, "ハンス一行"),
		new NameBrave (63, "ハンス一行"),
		new NameBrave (64, "ハンス一行"),
		new NameBrave (65, "イーヴァ一行"),
		new NameBrave (66, "イーヴァ一行"),
		new NameBrave (67, "イーヴァ一行"),
		new NameBrave (68, "イーヴァ一行"),
		new NameBrave (69, "イーヴァ一行"),
		new NameBrave (70, "イーヴァ一行"),
		new NameBrave (71, "イーヴァ一行"),
		new NameBrave (72, "イーヴァ一行"),
		new NameBrave (73, "ジーク一行"),
		new NameBrave (74, "ジーク一行"),
		new NameBrave (75, "ジーク一行"),
		new NameBrave (76, "ジーク一行"),
		new NameBrave (77, "ジーク一行"),
		new NameBrave (78, "ジーク一行"),
		new NameBrave (79, "ジーク一行"),
		new NameBrave (80, "ジーク一行"),
		new NameBrave (81, "カール一行"),
		new NameBrave (82, "カール一行"),
		new NameBrave (83, "カール一行"),
		new NameBrave (84, "カール一行"),
		new NameBrave (85, "カール一行"),
		new NameBrave (86, "カール一行"),
		new NameBrave (87, "カール一行"),
		new NameBrave (88, "カール一行"),
		new NameBrave (89, "レオン一行"),
		new NameBrave (90, "レオン一行"),
		new NameBrave (91, "レオン一行"),
		new NameBrave (92, "レオン一行"),
		new NameBrave (93, "レオン一行"),
		new NameBrave (94, "レオン一行"),
		new NameBrave (95, "レオン一行"),
		new NameBrave (96, "レオン一行"),
		new NameBrave (97, "マルコ一行"),
		new NameBrave (98, "マルコ一行"),
		new NameBrave (99, "マルコ一行"),
		new NameBrave (100, "マルコ一行"),
		new NameBrave (101, "マルコ一行"),
		new NameBrave (102, "マルコ一行"),
		new NameBrave (103, "マルコ一行"),
		new NameBrave (104, "マルコ一行"),
		new NameBrave (105, "ニコラ一行"),
		new NameBrave (106, "ニコラ一行"),
		new NameBrave (107, "ニコラ一行"),
		new NameBrave (108, "ニコラ一行"),
		new NameBrave (109, "ニコラ一行"),
		new NameBrave (110, "ニコラ一行"),
		new NameBrave (111, "ニコラ一行"),
		new NameBrave (112, "ニコラ一行"),
		new NameBrave (113, "オスカー一行"),
		new NameBrave (114, "オスカー一行"),
		new NameBrave (115, "オスカー一行"),
		new NameBrave (116, "オスカー一行"),
		new NameBrave (117, "オスカー一行"),
		new NameBrave (118, "オスカー一行"),
		new NameBrave (119, "オスカー一行"),
		new NameBrave (120, "オスカー一行"),
		new NameBrave (121, "パウロ一行"),
		new NameBrave (122, "パウロ一行"),
		new NameBrave (123, "パウロ一行"),
		new NameBrave (124, "パウロ一行"),
		new NameBrave (125, "パウロ一行"),
		new NameBrave (126, "パウロ一行"),
		new NameBrave (127, "パウロ一行"),
		new NameBrave (128, "パウロ一行")
	};
	#endregion

	private static string[] ListNameBoss = new string[] {
		"聖騎士ガルド",
		"大司教ベネット",
		"剣聖ジン",
		"大賢者マーロウ",
		"竜騎士ドレイク",
		"獣王バルガ",
		"英雄王アルト",
		"光の勇者ソレイユ"
	};

	/// <summary>
	/// Boss name for stage 1 to 8; the bonus stages pass StageCurrent / 2 - phase, which the stage
	/// table keeps within 1 to 8. Any other value throws.
	/// </summary>
	public static string GetNameBoss(int stage){
		return ListNameBoss[stage - 1];
	}
}
