/// <summary>
/// Collects the game's fixed Japanese interface text as string constants: item names and effects,
/// button labels, confirmation prompts, seller pitches, ending lines and tutorial lines. Several
/// entries are fragments meant to be joined with other text, and '\n' inside a string forces a line
/// break. Because these are const, their values are copied into any code compiled against them, so
/// edits take effect only once that code is rebuilt.
/// </summary>
public class MessageData
{
    /// <summary>
    /// Starts with the particle を, so it reads as a suffix: the name of the thing being upgraded
    /// has to be placed before it to form the question.
    /// </summary>
    public const string LEVEL_TRAP = "を強化しますか？";
    /// <summary>
    /// DECOYn_TITLE and DECOYn_MESSAGE pair up by the same n, from 0 to 5: a short item name
    /// followed by its one-line effect.
    /// </summary>
    public const string DECOY0_TITLE = "タライ";
    public const string DECOY0_MESSAGE = "敵の頭上にタライを落として足止め＋ダメージ";
    public const string DECOY1_TITLE = "コウモリ";
    public const string DECOY1_MESSAGE = "敵に対して小ダメージを与える";
    public const string DECOY2_TITLE = "デコイ";
    public const string DECOY2_MESSAGE = "敵の足止めをする";
    public const string DECOY3_TITLE = "ソード";
    public const string DECOY3_MESSAGE = "魔物に装備して攻撃力を上げる";
    public const string DECOY4_TITLE = "シールド";
    public const string DECOY4_MESSAGE = "魔物に装備して防御力を上げる";
    public const string DECOY5_TITLE = "魔薬";
    public const string DECOY5_MESSAGE = "魔物のＨＰを回復する";

    /// <summary>
    /// Button captions for search, move, train and promote; BTN_DELETE reads as move, not delete.
    /// </summary>
    public const string BTN_SEARCH = "探索";
    public const string BTN_DELETE = "移動";
    public const string BTN_TRAIN = "訓練";
    public const string BTN_LEVEL_UP = "昇進";

    /// <summary>
    /// Two lines split by '\n': tap a dead unit to bury it in a grave, and buried units can be
    /// revived by spending rubies.
    /// </summary>
    public const string BURIAL_UNIT = "死んだ魔物をタップで墓に埋葬できます\n埋葬した魔物はルビー消費で復活が可能";
    public const string UNIT_SEARCH_RETURN = "探索に出かけていた魔物が帰還しました";
    public const string AFTER_GAME_OVER = "ひとつ手前のステージに戻りますか？";
    public const string CHANGE_NAME_UNIT = "名前を変更しますか？";
    public const string NOT_ENOUGH_COIN = "コインが足りません";
    public const string GO_TO_FIGHT = "メインクエストを開始しますか？\n勇者○○○（３人パーティー）";
    public const string NO_UNIT_GAME = "アパートに魔物を住まわせてください\n住民がいないと戦えません！";
    public const string DELETE_UNIT_ROOM = "魔界石を獲得して魔物を解雇しますか？";
    public const string SEARCH_UNIT_ROOM = "探索に出かけますか？\n次の戦闘には参加できなくなります";
    public const string LEVEL_UP_BED = "回復力が上がるベッドを強化しますか？";
    public const string FULL_LEVEL_BED = "ベッドはこれ以上強化できません";
    public const string LEVEL_UP_FLOOR = "満足度が上がる床を強化しますか？";
    public const string FULL_LEVEL_FLOOR = "床はこれ以上強化できません";
    public const string LEVEL_UP_TV = "満足度が上がるテレビを強化しますか？";
    public const string FULL_LEVEL_TV = "テレビはこれ以上強化できません";
    public const string LEVEL_UP_WINDOWN = "空き巣防止の鍵を取り付けますか？";
    public const string BUY_DRY_MACHINE = "除湿器を購入しますか？";
    public const string BUY_WET_MACHINE = "加湿器を購入しますか？";
    public const string BUY_AIRFRESH_MACHINE = "エアコンを購入しますか？";
    /// <summary>
    /// A name suffix like BUILD_GRAVE_NEW_2, CONFIRM_DELETE_GRAVE, REVIVAL_UNIT and
    /// TIP_REVIVAL_UNIT: each begins with a particle and needs a unit's name placed in front of it.
    /// </summary>
    public const string REPLACE_UNIT_ROOM = "を解雇しますか？";
    public const string NOT_ENOUGH_STONE = "魔石が足りません！購入しますか？";
    public const string NOT_BUILD_GRAVE = "魔物の墓を立てずに終了しますか？\n墓を立てないと二度と復活しません";
    public const string BUILD_GRAVE_NEW_2 = "の墓を建てますか？";
    /// <summary>
    /// BUILD_GRAVE_NEW_1a and BUILD_GRAVE_NEW_1b form one question in two pieces (tear down one
    /// unit's grave and build another's), and each piece follows a name.
    /// </summary>
    public const string BUILD_GRAVE_NEW_1a = "のお墓を取り壊し";
    public const string BUILD_GRAVE_NEW_1b = "のお墓を建てますか？";
    public const string BUILD_GRAVE_AGAIN = "この魔物の墓石を立て直しますか？";
    public const string DELETE_GRAVE = "お墓がいっぱいです取り壊す墓\n石をタップで選んでください";
    public const string CONFIRM_DELETE_GRAVE = "の墓を取り壊しますか？";
    public const string REVIVAL_UNIT = "を復活させますか？";
    public const string TIP_REVIVAL_UNIT = "が住む部屋を決めてください";
    /// <summary>
    /// INFOR_SALERn is a seller's three-line pitch and BUY_SALEn is the matching purchase question,
    /// for n from 1 to 6. The first question is split into BUY_SALE1_1 and BUY_SALE1_2.
    /// </summary>
    public const string INFOR_SALER1 = "魔王の旦那！魔物のレベル上げができるトレーニング\nチケットを裏のルートを使って仕入れてきやした！\n魔物が住んでる部屋にある訓練ボタンで使えますぜ！";
    /// <summary>
    /// A ticket label followed by a counter suffix; a quantity goes between them, as in the ticket
    /// label, then 3, then the suffix asking whether to buy that many.
    /// </summary>
    public const string BUY_SALE1_1 = "Tチケット";
    public const string BUY_SALE1_2 = "枚を購入しますか？";
    public const string INFOR_SALER2 = "魔王様！ＭＡＯ9011は優良企業の証です！\n取得すると採用時に＋値の高い優秀な魔物が集まり\nエリート集団を結成することができます！";
    public const string BUY_SALE2 = "ＭＡＯ9011を取得しますか？";
    public const string INFOR_SALER3 = "魔王さま！魔界警備保障のガードマンを利用すれば\n弊社スタッフが門番として敵の侵入を防ぎます！\n敵にダメージを与え、時間稼ぎにもなります！";
    public const string BUY_SALE3 = "魔界警備保障の門番を雇いますか？";
    public const string INFOR_SALER4 = "あら魔王様！魔界保険に加入すると次の戦闘で\n死んだ魔物をタダで生き返らせることができるわ！\nでも契約期間は次の戦闘だけなので気を付けて！";
    public const string BUY_SALE4 = "次の戦闘に魔界保険を適用しますか？";
    public const string INFOR_SALER5 = "魔王さま！黒龍石の鉱脈の地図はいかがでしょうか？\n購入すると全ての墓石が黒龍石で作られ、魔物の亡霊\nの出現率がなんと２倍になりますぞ！";
    public const string BUY_SALE5 = "黒龍石の鉱脈の地図を購入しますか？";
    public const string INFOR_SALER6 = "魔王様～魔界飲料マクルトの販売で参りましたわ♪\nこれを飲めば次の戦闘で魔王様の魔力が\n３つ増えた状態で開始することができるのよ♪";
    public const string BUY_SALE6 = "マクルトを購入しますか？";
    /// <summary>
    /// Begins with '\n', so it starts a new line after whatever text is placed before it.
    /// </summary>
    public const string START_FIGHT = "\n戦闘を開始しますか？";
    public const string STOP_FIGHT = "この戦闘で死んだ住民は戻ってきません\n戦闘を中止しますか？";
    public const string BUY_COIN = "不足分を魔石で購入しますか？";
    public const string WATCHER = "ステージの情報";

    /// <summary>
    /// TEXT_ENDING_1 to TEXT_ENDING_4 read as one speech in sequence, two lines each;
    /// TEXT_END_ENDING then announces the bonus stage unlocked by clearing the game.
    /// </summary>
    public const string TEXT_ENDING_1 = "我々には守るべき命がある。将来の希望\nの光・・・いや、闇というべきか。";
    public const string TEXT_ENDING_2 = "我々は人間との争いを避けるよう地下で\n暮らし、光と闇の共存を目指してきたが";
    public const string TEXT_ENDING_3 = "人間は地位と名誉の為、不法侵入、強盗、\n放火、殺りくを繰り返しおこなってきた。";
    public const string TEXT_ENDING_4 = "平和の為に封印していた力を解き放ち、\nこの戦いを受け入れようではないか！";
    public const string TEXT_END_ENDING = "クリア特典の裏ステージです！\n存分にお楽しみください！";

    /// <summary>
    /// TEXT_TR_ entries are tutorial lines, each at most two lines split by '\n'.
    /// </summary>
    public const string TEXT_TR_START = "冒険者が魔王を捕らえにやってきます！\n住民である魔物に退治してもらおう！";
    public const string TEXT_TR_GOTO_GACHAR = "今はスライムしか住んでいません。\n求人募集で魔物を採用しましょう！";
    public const string TEXT_TR_ADOPT_1 = "小型で中距離攻撃のオオモグラです。\n探索させると魔石を多く拾ってきます！";
    public const string TEXT_TR_ADOPT_2 = "中型で近接攻撃のゴブリンです。\n探索が得意で魔石を多く拾ってきます！";
    public const string TEXT_TR_ADOPT_3 = "中型で近接攻撃のスケルトンです。\nスキル発動で骨を投げつけます！";
    public const string TEXT_TR_WATCHER = "砦の上の監視員をタップすると、\n冒険者の構成を確認できます！";
    public const string TEXT_TR_FIGHT = "冒険者を迎え入れて戦いましょう！\n魔王様が地上に出たら負けです！";
    public const string TEXT_TR_ENEMY_B1 = "部屋の扉をタップして魔物を出し\n攻めてくる敵をやっつけよう！";
    public const string TEXT_TR_OPEN_DOOR = "左下の魔力●を消費して、魔物の\n出動やトラップなどを設置します！";
    public const string TEXT_TR_CLOSE_DOOR = "ダメージを受けた魔物はタップで\n部屋に戻せば自動回復します！";
    public const string TEXT_TR_OPEN_AGAIN = "敵の背後に魔物を出せば一方的に\n攻撃を加えることができます！";
    public const string TEXT_TR_UNIT_DIE = "あっ！オオモグラが死んじゃいました！\n後でお墓を建ててあげましょう！";
    public const string TEXT_TR_EQUIP_ROPE = "魔力でタライを仕掛けましょう！\n敵の足止めとダメージを与えます！";
    public const string TEXT_TR_USE_SKELETON = "スケルトンで敵を仕留めましょう！";
    public const string TEXT_TR_USE_HEALING = "上にいるスライムを部屋から出して\nスケルトンを回復しましょう！";
    public const string TEXT_TR_EQUIP_SHEILD = "中型キャラは剣や盾が装備可能！\n攻撃力アップの剣を装備しましょう！";
    public const string TEXT_TR_BUILD_GRAVE = "オオモグラのお墓を建てましょう！\n魔石で生き返らせることもできます";
    public const string TEXT_TR_REVIVAL = "死んでしまった住民を復活させましょう！\n魔石消費で生き返らせることができます！";
    public const string TEXT_TR_SHOW_ROOM = "戦いで得た報酬で部屋を強化して\n住民のやる気を出させましょう！";
    public const string TEXT_TR_TRAINNING = "トレーニングチケットを消費して\n個別にレベルアップもできます！";
    public const string TEXT_TR_SEARCH = "探索させると魔石を拾ってきます！\n※次の戦闘は不参加";
    public const string TEXT_TR_END = "魔物が住みやすいアパートを築き\n人間たちの侵入を防ぎましょう！";
}
