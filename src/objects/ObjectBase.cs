/*
 * Models many small animated objects in one class: parameter popups with a row of digits, timed
 * balloons, quality markers that rise then drop into a column, stars that slow and replay, walking
 * mini characters, bobbing items and trophies. objType_ picks the field group in use and the
 * branch of Process and Draw that runs, and the static Create and Load methods fill only that
 * group. Process advances one step per call and returns true once the object is finished, and Draw
 * renders the current state. Quality markers, stars and mini characters hold positions times 4096
 * and divide when drawing.
 */
namespace objects {
	using AppData = main.AppData;

	public class ObjectBase {

		/// <summary>
		/// Values for objType_. Process and Draw test it in separate if blocks, so an object whose
		/// type matches none of them does nothing.
		/// </summary>
		public const int OBJ_TYPE_NONE = 0;
		public const int OBJ_TYPE_PARAM_UP = 1;
		public const int OBJ_TYPE_BALLOON = 2;
		public const int OBJ_TYPE_QUALITY_UP = 3;
		public const int OBJ_TYPE_GROW_STAR = 4;
		public const int OBJ_TYPE_MINI_HUMAN = 5;
		public const int OBJ_TYPE_ITEM = 6;
		public const int OBJ_TYPE_TROPHY = 7;

		/// <summary>
		/// Balloon ids are indexes into the static balloonList in Draw. They jump from 79 to 100,
		/// so balloonList has to hold an entry at each id a caller passes, up to 159.
		/// </summary>
		public const int BALLOON_OHAYOU = 0;
		public const int BALLOON_YOROSHIKU = 1;
		public const int BALLOON_KONNITIWA = 2;
		public const int BALLOON_HAJIMEMASITE = 3;
		public const int BALLOON_DOUMO = 4;
		public const int BALLOON_ARA_SUTEKI = 5;
		public const int BALLOON_NARUHODO = 6;
		public const int BALLOON_NARUHESO = 7;
		public const int BALLOON_RIRAKKUSU = 8;
		public const int BALLOON_HIMADANA = 9;
		public const int BALLOON_NANIWOSIYOU = 10;
		public const int BALLOON_HUMU_HUMU = 11;
		public const int BALLOON_SOROSORO_KAERU = 12;
		public const int BALLOON_OTUKARESAMA = 13;
		public const int BALLOON_SITUREI_SIMASU = 14;
		public const int BALLOON_SAYONARA = 15;
		public const int BALLOON_TUKARETA = 16;
		public const int BALLOON_HOGYA = 17;
		public const int BALLOON_DAMEDATTA = 18;
		public const int BALLOON_MUMUMU = 19;
		public const int BALLOON_GEGE = 20;
		public const int BALLOON_A = 21;
		public const int BALLOON_ZZZ = 22;
		public const int BALLOON_YOSHI_YOSHI = 23;
		public const int BALLOON_DOKI_DOKI = 24;
		public const int BALLOON_HU_OWATTA = 25;
		public const int BALLOON_MA_MA_KANA = 26;
		public const int BALLOON_RARARA = 27;
		public const int BALLOON_RUN_RUN = 28;
		public const int BALLOON_NARUHODO_2 = 29;
		public const int BALLOON_RIPPADA = 30;
		public const int BALLOON_U_SHI_SHI = 31;
		public const int BALLOON_YAKUDATU = 32;
		public const int BALLOON_WA_O = 33;
		public const int BALLOON_DOUZO = 34;
		public const int BALLOON_TI = 35;
		public const int BALLOON_GANBARUZO = 36;
		public const int BALLOON_JUNTYOU_DANE = 37;
		public const int BALLOON_TANOSHII = 38;
		public const int BALLOON_MEIKYOKU_DA = 39;
		public const int BALLOON_MO_E = 40;
		public const int BALLOON_MOSHI_MOSHI = 41;
		public const int BALLOON_MOSA_MOSA = 42;
		public const int BALLOON_EHHO_EHHO = 43;
		public const int BALLOON_DOREDORE = 44;
		public const int BALLOON_SUWARITAI = 45;
		public const int BALLOON_HAWAI_IKUKA = 46;
		public const int BALLOON_EJIPUTO = 47;
		public const int BALLOON_ESA_WO_YAROU = 48;
		public const int BALLOON_SAGYOU_KAISI = 49;
		public const int BALLOON_KOUSOU_TYUU = 50;
		public const int BALLOON_NE_MU_SAGYOU = 51;
		public const int BALLOON_SHITAGAKI = 52;
		public const int BALLOON_PEN_IRE = 53;
		public const int BALLOON_HAIKEI_WO_KAKOU = 54;
		public const int BALLOON_SYUUTYUUSENNDA = 55;
		public const int BALLOON_BETANURI = 56;
		public const int BALLOON_TO_N_HARI = 57;
		public const int BALLOON_GUNNSYUUWO_KAKUZO = 58;
		public const int BALLOON_HOWAITO_DA = 59;
		public const int BALLOON_U_N = 60;
		public const int BALLOON_IKENE = 61;
		public const int BALLOON_KONYAGA_YAMADA = 62;
		public const int BALLOON_MISEBADA = 63;
		public const int BALLOON_MANZOKUDA = 64;
		public const int BALLOON_KAETA = 65;
		public const int BALLOON_YOKATTA = 66;
		public const int BALLOON_SUBARASHII = 67;
		public const int BALLOON_II_SAKUHINDA = 68;
		public const int BALLOON_HAYAKU_KAEROU = 69;
		public const int BALLOON_IMAITI = 70;
		public const int BALLOON_SAIAKUDA = 71;
		public const int BALLOON_IRANAI = 72;
		public const int BALLOON_YATTA = 73;
		public const int BALLOON_IIASADA = 74;
		public const int BALLOON_TUKARETA_2 = 75;
		public const int BALLOON_TISHIKI_GET = 76;
		public const int BALLOON_ITEM_HAKKEN = 77;
		public const int BALLOON_MUNYA_MUNYA = 78;
		public const int BALLOON_STOCK_NAI = 79;
		public const int BALLOON_GENERAL_PIC_UP_01 = 100;
		public const int BALLOON_GENERAL_PIC_UP_02 = 101;
		public const int BALLOON_GENERAL_PIC_UP_03 = 102;
		public const int BALLOON_GENERAL_PIC_UP_04 = 103;
		public const int BALLOON_GENERAL_PIC_UP_05 = 104;
		public const int BALLOON_WK_PIC_UP_01 = 105;
		public const int BALLOON_WK_PIC_UP_02 = 106;
		public const int BALLOON_WK_PIC_UP_03 = 107;
		public const int BALLOON_WK_PIC_UP_04 = 108;
		public const int BALLOON_WK_PIC_UP_05 = 109;
		public const int BALLOON_WK_PIC_UP_06 = 110;
		public const int BALLOON_WK_PIC_UP_07 = 111;
		public const int BALLOON_WK_PIC_UP_08 = 112;
		public const int BALLOON_WK_PIC_UP_09 = 113;
		public const int BALLOON_WK_PIC_UP_10 = 114;
		public const int BALLOON_GENERAL_CHARA_UP_01 = 115;
		public const int BALLOON_GENERAL_CHARA_UP_02 = 116;
		public const int BALLOON_GENERAL_CHARA_UP_03 = 117;
		public const int BALLOON_GENERAL_CHARA_UP_04 = 118;
		public const int BALLOON_GENERAL_CHARA_UP_05 = 119;
		public const int BALLOON_WK_CHARA_UP_01 = 120;
		public const int BALLOON_WK_CHARA_UP_02 = 121;
		public const int BALLOON_WK_CHARA_UP_03 = 122;
		public const int BALLOON_WK_CHARA_UP_04 = 123;
		public const int BALLOON_WK_CHARA_UP_05 = 124;
		public const int BALLOON_WK_CHARA_UP_06 = 125;
		public const int BALLOON_WK_CHARA_UP_07 = 126;
		public const int BALLOON_WK_CHARA_UP_08 = 127;
		public const int BALLOON_WK_CHARA_UP_09 = 128;
		public const int BALLOON_WK_CHARA_UP_10 = 129;
		public const int BALLOON_GENERAL_STORY_UP_01 = 130;
		public const int BALLOON_GENERAL_STORY_UP_02 = 131;
		public const int BALLOON_GENERAL_STORY_UP_03 = 132;
		public const int BALLOON_GENERAL_STORY_UP_04 = 133;
		public const int BALLOON_GENERAL_STORY_UP_05 = 134;
		public const int BALLOON_WK_STORY_UP_01 = 135;
		public const int BALLOON_WK_STORY_UP_02 = 136;
		public const int BALLOON_WK_STORY_UP_03 = 137;
		public const int BALLOON_WK_STORY_UP_04 = 138;
		public const int BALLOON_WK_STORY_UP_05 = 139;
		public const int BALLOON_WK_STORY_UP_06 = 140;
		public const int BALLOON_WK_STORY_UP_07 = 141;
		public const int BALLOON_WK_STORY_UP_08 = 142;
		public const int BALLOON_WK_STORY_UP_09 = 143;
		public const int BALLOON_WK_STORY_UP_10 = 144;
		public const int BALLOON_GENERAL_UNIQUE_UP_01 = 145;
		public const int BALLOON_GENERAL_UNIQUE_UP_02 = 146;
		public const int BALLOON_GENERAL_UNIQUE_UP_03 = 147;
		public const int BALLOON_GENERAL_UNIQUE_UP_04 = 148;
		public const int BALLOON_GENERAL_UNIQUE_UP_05 = 149;
		public const int BALLOON_WK_UNIQUE_UP_01 = 150;
		public const int BALLOON_WK_UNIQUE_UP_02 = 151;
		public const int BALLOON_WK_UNIQUE_UP_03 = 152;
		public const int BALLOON_WK_UNIQUE_UP_04 = 153;
		public const int BALLOON_WK_UNIQUE_UP_05 = 154;
		public const int BALLOON_WK_UNIQUE_UP_06 = 155;
		public const int BALLOON_WK_UNIQUE_UP_07 = 156;
		public const int BALLOON_WK_UNIQUE_UP_08 = 157;
		public const int BALLOON_WK_UNIQUE_UP_09 = 158;
		public const int BALLOON_WK_UNIQUE_UP_10 = 159;
		/// <summary>
		/// Param-up kinds. PARAM_UP_PICTURE to PARAM_UP_UNIQUE go to comic slots 0 to 3 in Process.
		/// CreateParamUpObj divides their shown number by 100, but the full amount is still
		/// applied.
		/// </summary>
		public const int PARAM_UP_EXP = 0;
		public const int PARAM_UP_POW = 1;
		public const int PARAM_UP_KNOW = 2;
		public const int PARAM_UP_PICTURE = 3;
		public const int PARAM_UP_PRODUCTION = 4;
		public const int PARAM_UP_DEVELOP = 5;
		public const int PARAM_UP_UNIQUE = 6;
		/// <summary>
		/// Cell size of one mini-character frame. animList offsets are multiples of these, and Draw
		/// cuts a 14 by 21 region at that offset. Row 0 of animList (angle 0) lies on the top strip
		/// and row 1 one cell lower; in each row column 0 alternates with columns 1 and 2.
		/// </summary>
		public const int CHAR_W = 14;
		public const int CHAR_H = 21;
		//-------------------------------------------- members
		public int objType_;
		/// <summary>
		/// Singletons fetched per instance. gc_ feeds the random, square root and sine helpers; ap_
		/// supplies images, the item template list, the player and the comic list.
		/// </summary>
		internal bririlin.unity.ui.Canvas gc_ = bririlin.unity.ui.Canvas.GetInstance();
		internal AppData ap_ = AppData.GetInstance();

		// OBJ_TYPE_COMMON
		public mySystem.lib.geom.Vector2D pos_;
		/// <summary>
		/// Created with 2 in the constructor. Param popups use its pass count as their timing
		/// clock, and mini characters use the pass count as the frame index into animList.
		/// </summary>
		public mySystem.lib.counter.Counter animeCount_;
		public mySystem.lib.geom.Vector2D speed_;
		public int angle_;
		/// <summary>
		/// Row indexes into animList. CreateMiniHuman gives 1 to characters walking right and 0 to
		/// those walking left, and Process turns them into a +20 or -20 pixel shift of the stopping
		/// point.
		/// </summary>
		private const int ANGLE_LEFT_OR_DOWN = 0;
		private const int ANGLE_RIGHT_OR_DOWN = 1;
		/// <summary>
		/// Text sprites indexed by balloon id in Draw, for both plain balloons and mini-character
		/// balloons. It is static and has to be filled before either is drawn.
		/// </summary>
		public static mySystem.lib.graphics.MySprite[] balloonList;

		// OBJ_TYPE_ITEM
		public string name_;
		public int imgID_;
		public int effectNum_;
		/// <summary>
		/// In item templates read by LoadItem(string) these are cell indexes. CreateItem multiplies
		/// them by 16 into pixel offsets for the 16 by 16 region that Draw copies.
		/// </summary>
		public int u_;
		public int v_;
		/// <summary>
		/// Raised by 4 in each Process call and doubled in Draw as the angle of the sine that makes
		/// the item bob.
		/// </summary>
		public int itemAnimCount_;
		public int itemType_;

		// OBJ_TYPE_PARAM_UP
		public int paramUpType_;
		/// <summary>
		/// On the popup this is the full amount applied to the player or comic. On each digit entry
		/// in paramUpNum_ it is one shown digit.
		/// </summary>
		private int paramUpPoint_;
		/// <summary>
		/// Digit entries followed by one label entry. Only the last entry has paramUpType_ set, and
		/// Draw checks the index to draw that entry as a label instead of a digit.
		/// </summary>
		private ObjectBase[] paramUpNum_;
		/// <summary>
		/// 0 while the popup rises, 1 once it has risen for two pass counts past the wait. The
		/// amount is applied, and the popup removed, during step 1.
		/// </summary>
		private int paramUpStep_;
		/// <summary>
		/// Number of pass counts before the popup shows or moves. A nonzero wait also doubles the
		/// rise from 2 to 4 pixels per step.
		/// </summary>
		public int paramWait_;

		// OBJ_TYPE_BALLOON
		private int balloonType_;
		/// <summary>
		/// Set to 30 by CreateBalloon and decremented on each Process call; the balloon is removed
		/// on the 31st call, when it drops to -1.
		/// </summary>
		private int balloonLifeTime_;

		// OBJ_TYPE_QUALITY_UP_POINT
		public int qualityUpPointStep_;
		/// <summary>
		/// qualityUpPointType_ picks both the drop column (97 + type * 28 pixels) and the sprite
		/// column (81 + type * 16). qualityUpPointStep_ is 0 while the marker flies up and 1 while
		/// it drops.
		/// </summary>
		public int qualityUpPointType_;
		private int qualityUpPointFrame_;
		private int qualityUpPointWait_;

		// OBJ_TYPE_GROW_STAR
		private mySystem.lib.geom.Vector2D growStarDefPos_;
		private mySystem.lib.geom.Vector2D growStarDefSpeed_;
		/// <summary>
		/// growStarLoopNum_ counts the runs left. growStarLifeRatio_ falls from 100 by 10 per call
		/// and scales both the speed and the render mode.
		/// </summary>
		private int growStarLoopNum_;
		private int growStarLifeRatio_;

		// OBJ_TYPE_MINI_HUMAN
		private int miniHumanIndex_;
		/// <summary>
		/// COMIC walks to a stop near the centre and MOVIE walks straight across. Process also sets
		/// the mode to 2 for a character that is heading off screen after its stop.
		/// </summary>
		public const int MINI_HUMAN_MODE_COMIC = 0;
		public const int MINI_HUMAN_MODE_MOVIE = 1;
		private int miniHumanMode_;
		/// <summary>
		/// Starts at 1, so no balloon shows until the character comes within 100 pixels of its
		/// stop, where Process clears it.
		/// </summary>
		private int miniHumanBalloonFlag_ = 1;
		/// <summary>
		/// int.MinValue means no balloon, and Draw skips the balloon while it holds that value.
		/// </summary>
		private int miniHumanBalloonType_;
		private int miniHumanBalloonLife_;
		/// <summary>
		/// Holds 0 or 1. It picks whether the character leaves right after its stop (0) or waits on
		/// the go-home fields (1), and it indexes the two rows of leaving balloons.
		/// </summary>
		private int miniHumanActionMode_;
		/// <summary>
		/// In action mode 1 the character waits at its stop while this is nonzero. Once it is 0,
		/// miniHumanGoHomeWait_ counts down each call and the character leaves when the wait goes
		/// below 0.
		/// </summary>
		public byte miniHumanGoHomeFlag_ = 1;
		public int miniHumanGoHomeWait_;

		// OBJ_TYPE_TROPHY
		public int getYear_;
		/// <summary>
		/// Only these four trophy values go through SaveTrophy and LoadTrophy; name_, mode_, imgID_
		/// and effectScr_ come from the text line.
		/// </summary>
		public int getMonth_;
		public int getDate_;
		public int getCompany_;
		public int mode_;
		public int effectScr_;

		// Constructor //
		public ObjectBase(int objType) {
			// Every kind gets fresh position and speed vectors and a counter; the fields of other
			// kinds stay at their defaults.
			objType_ = objType;
			pos_ = new mySystem.lib.geom.Vector2D();
			speed_ = new mySystem.lib.geom.Vector2D();
			animeCount_ = new mySystem.lib.counter.Counter(2);
		}

		// OBJ_TYPE_MINI_HUMAN
		private static readonly mySystem.lib.geom.Vector2D[][] animList = new mySystem.lib.geom.Vector2D[][] {
			new mySystem.lib.geom.Vector2D[] {
				new mySystem.lib.geom.Vector2D(0, 0),
				new mySystem.lib.geom.Vector2D(CHAR_W * 1, 0),
				new mySystem.lib.geom.Vector2D(0, 0),
				new mySystem.lib.geom.Vector2D(CHAR_W * 2, 0)
			},
			new mySystem.lib.geom.Vector2D[] {
				new mySystem.lib.geom.Vector2D(0, CHAR_H * 1),
				new mySystem.lib.geom.Vector2D(CHAR_W * 1, CHAR_H * 1),
				new mySystem.lib.geom.Vector2D(0, CHAR_H * 1),
				new mySystem.lib.geom.Vector2D(CHAR_W * 2, CHAR_H * 1)
			}				
		};
		/// <summary>
		/// Jump heights for a popup sprite by step. Draw lifts each sprite by TJump[step] + 2, and
		/// Process ends the popup when its step passes the last index, 15.
		/// </summary>
		private static readonly int[] TJump = new int[] { 0, 1, 2, 3, 3, 2, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };

		/// <summary>
		/// Writes type, position, speed and counter in the order LoadDefault reads them back.
		/// Kind-specific fields are left to the calling Save method.
		/// </summary>
		public void SaveDefault(java.io.DataOutputStream var_out) {
			mySystem.io.MyConnection.WriteInt(var_out, objType_);
			pos_.Save(var_out);
			speed_.Save(var_out);
			animeCount_.Save(var_out);
		}

		/// <summary>
		/// Reads the fields SaveDefault wrote, in the same order. The counter is replaced by the
		/// one that Counter.Load returns.
		/// </summary>
		public static ObjectBase LoadDefault(java.io.DataInputStream var_in) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_NONE);
			obj.objType_ = mySystem.io.MyConnection.ReadInt(var_in);
			obj.pos_.Load(var_in);
			obj.speed_.Load(var_in);
			obj.animeCount_ = mySystem.lib.counter.Counter.Load(var_in);
			return obj;
		}

		/// <summary>
		/// Parses an item template line whose comma-separated fields are read in the order name,
		/// effect, u, v.
		/// </summary>
		public static ObjectBase LoadItem(string txt) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_ITEM);
			string[] opList = mySystem.ui.CanvasEx.Split(txt, ",");
			int ix = 0;
			obj.name_ = opList[ix++];
			obj.effectNum_ = java.lang.JInteger.ParseInt(opList[ix++]);
			obj.u_ = java.lang.JInteger.ParseInt(opList[ix++]);
			obj.v_ = java.lang.JInteger.ParseInt(opList[ix++]);
			return obj;
		}

		/// <summary>
		/// Builds a placed item from the template ap_.itemList_[type]. It copies the name and
		/// effect and scales the template's cell u and v by 16.
		/// </summary>
		public static ObjectBase CreateItem(int type, int x, int y) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_ITEM);
			ObjectBase srcObj = obj.ap_.itemList_[type];
			obj.itemType_ = type;
			obj.name_ = srcObj.name_;
			// OBJ_TYPE_ITEM 
			obj.effectNum_ = srcObj.effectNum_;
			obj.u_ = srcObj.u_ * 16;
			obj.v_ = srcObj.v_ * 16;
			obj.pos_.x = x;
			obj.pos_.y = y;
			return obj;
		}

		/// <summary>
		/// Only the item type and position are written; LoadItem rebuilds the rest from the current
		/// template list.
		/// </summary>
		public void SaveItem(java.io.DataOutputStream var_out) {
			mySystem.io.MyConnection.WriteInt(var_out, itemType_);
			pos_.Save(var_out);
		}

		/// <summary>
		/// Reads the type and position, then passes them to CreateItem, so the name, effect and
		/// sprite come from itemList_ as it is at load time.
		/// </summary>
		public static ObjectBase LoadItem(java.io.DataInputStream var_in) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_ITEM);
			obj.itemType_ = mySystem.io.MyConnection.ReadInt(var_in);
			obj.pos_.Load(var_in);
			return CreateItem(obj.itemType_, obj.pos_.x, obj.pos_.y);
		}

		/// <summary>
		/// Builds a popup made of an icon, the digits of the shown amount and a label. Example:
		/// type PARAM_UP_PICTURE with point 2500. paramUpPoint_ keeps 2500 and the shown value
		/// becomes 25, so the two-digit branch makes three entries: digits 2 and 5, then a label
		/// carrying the type.
		/// </summary>
		public static ObjectBase CreateParamUpObj(int type, int point, int x, int y, int wait) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_PARAM_UP);
			obj.paramUpType_ = type;
			obj.paramUpPoint_ = point;
			// The icon sits 8 pixels right of x.
			obj.pos_.SetPos(x + 3 + 3 + 2, y);
			obj.paramWait_ = wait;
			// Only the local copy is divided. paramUpPoint_ was stored above, so the full amount
			// is still applied.
			if (type == PARAM_UP_PICTURE || type == PARAM_UP_PRODUCTION || type == PARAM_UP_DEVELOP || type == PARAM_UP_UNIQUE) {
				point /= 100;
			}
			// Shown values of 100 and up use three digits, taken from entries 1 to 3 of
			// AppData.ColScore_4, plus the label.
			if (point / 100 != 0) {
				int[] opList = AppData.ColScore_4(point);
				obj.paramUpNum_ = new ObjectBase[4];
				obj.paramUpNum_[0] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[1] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[2] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[3] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[0].paramUpPoint_ = opList[1];
				obj.paramUpNum_[1].paramUpPoint_ = opList[2];
				obj.paramUpNum_[2].paramUpPoint_ = opList[3];
				obj.paramUpNum_[3].paramUpType_ = type;
			} else if (point / 10 != 0) {
				// Values 10 to 99 get a tens digit, a ones digit and the label.
				obj.paramUpNum_ = new ObjectBase[3];
				obj.paramUpNum_[0] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[1] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[2] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[0].paramUpPoint_ = point / 10;
				obj.paramUpNum_[1].paramUpPoint_ = point % 10;
				obj.paramUpNum_[2].paramUpType_ = type;
			} else {
				// Values below 10 get one digit and the label.
				obj.paramUpNum_ = new ObjectBase[2];
				obj.paramUpNum_[0] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[1] = new ObjectBase(OBJ_TYPE_NONE);
				obj.paramUpNum_[0].paramUpPoint_ = point;
				obj.paramUpNum_[1].paramUpType_ = type;
			}
			// Entries are spaced 8 pixels apart, starting 11 pixels right of the icon and 4 pixels
			// lower. For x = 0 the icon is at 8 and the entries are at 19, 27 and 35.
			for (int ix = 0; ix < obj.paramUpNum_.Length; ix++) {
				obj.paramUpNum_[ix].pos_.SetPos(obj.pos_.x + ix * 8 + 11, obj.pos_.y + 4);
			}
			obj.animeCount_.SetInterval(0);
			return obj;
		}

		/// <summary>
		/// The layout is: base fields, type, point, entry count, then for each entry its base
		/// fields, point and type, then step and wait. LoadParamUp reads in this exact order.
		/// </summary>
		public void SaveParamUp(java.io.DataOutputStream var_out) {
			SaveDefault(var_out);
			mySystem.io.MyConnection.WriteInt(var_out, paramUpType_);
			mySystem.io.MyConnection.WriteInt(var_out, paramUpPoint_);
			mySystem.io.MyConnection.WriteInt(var_out, paramUpNum_.Length);
			for (int ix=0 ; ix<paramUpNum_.Length ; ix++) {
				paramUpNum_[ix].SaveDefault(var_out);
				mySystem.io.MyConnection.WriteInt(var_out, paramUpNum_[ix].paramUpPoint_);
				mySystem.io.MyConnection.WriteInt(var_out, paramUpNum_[ix].paramUpType_);
			}
			mySystem.io.MyConnection.WriteInt(var_out, paramUpStep_);
			mySystem.io.MyConnection.WriteInt(var_out, paramWait_);
		}

		/// <summary>
		/// Mirrors SaveParamUp. The entry count read here sizes the array, so a stream written with
		/// another layout misreads everything after it.
		/// </summary>
		public static ObjectBase LoadParamUp(java.io.DataInputStream var_in) {
			ObjectBase obj = LoadDefault(var_in);
			obj.paramUpType_ = mySystem.io.MyConnection.ReadInt(var_in);
			obj.paramUpPoint_ = mySystem.io.MyConnection.ReadInt(var_in);
			int arrayLen = mySystem.io.MyConnection.ReadInt(var_in);
			obj.paramUpNum_ = new ObjectBase[arrayLen];
			for (int ix=0 ; ix<obj.paramUpNum_.Length ; ix++) {
				obj.paramUpNum_[ix] = LoadDefault(var_in);
				obj.paramUpNum_[ix].paramUpPoint_ = mySystem.io.MyConnection.ReadInt(var_in);
				obj.paramUpNum_[ix].paramUpType_ = mySystem.io.MyConnection.ReadInt(var_in);
			}
			obj.paramUpStep_ = mySystem.io.MyConnection.ReadInt(var_in);
			obj.paramWait_ = mySystem.io.MyConnection.ReadInt(var_in);
			return obj;
		}

		/// <summary>
		/// A balloon at (x, y) in plain pixels that shows balloonList[type] for 30 Process calls.
		/// </summary>
		public static ObjectBase CreateBalloon(int type, int x, int y) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_BALLOON);
			obj.pos_.SetPos(x, y);
			obj.balloonType_ = type;
			obj.balloonLifeTime_ = 30;
			return obj;
		}

		/// <summary>
		/// Starts at pixel (40, 93), stored times 4096. Process counts the wait down before any
		/// movement.
		/// </summary>
		public static ObjectBase CreateQualityUpPoint(int type, int wait) {
			return new ObjectBase(OBJ_TYPE_QUALITY_UP) {
				qualityUpPointType_ = type,
				qualityUpPointWait_ = wait,
				pos_ = { x = 40 * 4096, y = 93 * 4096 }, 
			};
		}

		/// <summary>
		/// The start position and speed are given in pixels and kept times 4096, so each restart
		/// can copy them back. loopNum is the number of runs.
		/// </summary>
		public static ObjectBase CreateGrowStar(int px, int py, int sx, int sy, int loopNum) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_GROW_STAR);
			obj.growStarDefPos_ = new mySystem.lib.geom.Vector2D(px * 4096, py * 4096);
			obj.growStarDefSpeed_ = new mySystem.lib.geom.Vector2D(sx * 4096, sy * 4096);
			obj.pos_.Copy(obj.growStarDefPos_);
			obj.speed_.Copy(obj.growStarDefSpeed_);
			obj.growStarLoopNum_ = loopNum;
			obj.growStarLifeRatio_ = 100;
			return obj;
		}

		/// <summary>
		/// Places a character on the ground line and sets its direction, balloon and mode, with
		/// random rolls for the balloon and mode. initAngle 2 enters from x -40 moving right and 3
		/// from x 280 moving left, at 3 pixels per call. Any other value leaves it at x 0 with no
		/// speed and angle 0.
		/// </summary>
		public static ObjectBase CreateMiniHuman(int charIndex, int initAngle, int mode) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_MINI_HUMAN);
			obj.miniHumanIndex_ = charIndex;
			// GetRand with 151 and 160 picks the foot line. Subtracting CHAR_H moves y to the top
			// of the 21-pixel frame.
			obj.pos_.y = mySystem.ui.CanvasEx.GetRand(obj.gc_, 151, 160);
			obj.pos_.y -= CHAR_H;
			int moveSpeed = 3;
			if (initAngle == 2) {
				obj.pos_.x = -40;
				obj.speed_.x = moveSpeed;
				obj.angle_ = ANGLE_RIGHT_OR_DOWN;
			}
			if (initAngle == 3) {
				obj.pos_.x = 240 + 40;
				obj.speed_.x = -moveSpeed;
				obj.angle_ = ANGLE_LEFT_OR_DOWN;
			}
			// Position and speed are scaled here, after the pixel setup, so from now on both are
			// in units of 1/4096 pixel.
			obj.pos_.Mul(4096);
			obj.speed_.Mul(4096);
			obj.miniHumanBalloonType_ = int.MinValue;
			// When GetRandInt(100) returns 20 or less, one of two balloons is picked for the walk.
			if (mySystem.ui.CanvasEx.GetRandInt(obj.gc_, 100) <= 20) {
				int[] opList = { BALLOON_RARARA, BALLOON_RUN_RUN };
				obj.miniHumanBalloonType_ = opList[mySystem.ui.CanvasEx.GetRandInt(obj.gc_, opList.Length)];
			}
			obj.miniHumanActionMode_ = mode;
			obj.miniHumanMode_ = MINI_HUMAN_MODE_COMIC;
			// The same kind of roll makes the character a MOVIE walker that crosses without
			// stopping.
			if (mySystem.ui.CanvasEx.GetRandInt(obj.gc_, 100) <= 20) {
				obj.miniHumanMode_ = MINI_HUMAN_MODE_MOVIE;
			}
			return obj;
		}

		//-----------------------------------
		// Process //
		//-----------------------------------
		public bool Process() {
			// Runs each kind's branch in turn and returns true when the object is finished. In
			// step 0 a param popup rises while its pass count exceeds paramWait_. It moves itself
			// and every entry by the same amount, so the row stays together.
			if (objType_ == OBJ_TYPE_PARAM_UP) {
				if (paramUpStep_ == 0) {
					animeCount_.Count(); 
					if (animeCount_.GetPassCount() > paramWait_) {
						// Two pass counts past the wait, the popup moves to step 1; it still rises
						// on the frame it switches.
						if (2 <= animeCount_.GetPassCount() - paramWait_) {
							paramUpStep_++;
						}
						int offy = paramWait_ > 0 ? 2 : 0;
						pos_.y -= (2 + offy);
						for (int ix=0 ; ix<paramUpNum_.Length ; ix++) {
							paramUpNum_[ix].pos_.y -= (2 + offy);
						}
					}
				} else {
					animeCount_.Count(); 
					// Steps since the jump began. With wait w, the amount is applied when the pass
					// count is w + 6 (safeNum 4), and the popup ends once the pass count exceeds w
					// + 17 (safeNum past 15).
					int safeNum = animeCount_.GetPassCount() - paramWait_ - 2; 
					int[] plist = ap_.player.GetTotalParam();
					if (TJump.Length - 1 < safeNum) {
						return true;
					}
					// 16 - 1 - 10 - 2 + 1 = 4, so this block runs on one step only and the amount
					// is added once.
					if (TJump.Length - 1 - 10 - 2 + 1 == safeNum) {
						if (paramUpType_ == PARAM_UP_KNOW) {
							ap_.AddKnowPoint(paramUpPoint_);
						} else if (paramUpType_ == PARAM_UP_EXP) {
							// EXP adds to player state slot 13, while KNOW goes through
							// AddKnowPoint.
							ap_.player.stateList[13] += paramUpPoint_;
						} else if (paramUpType_ == PARAM_UP_POW) {
							// POW adds ten times the amount to physicalPoint_ and caps it at ten
							// times the first total parameter. Example: first parameter 50,
							// physicalPoint_ 480, amount 5. 480 + 50 = 530, which is clamped to
							// 500.
							ap_.player.physicalPoint_ += paramUpPoint_ * 10;
							if (plist[0] * 10 < ap_.player.physicalPoint_) {
								ap_.player.physicalPoint_ = plist[0] * 10;
							}
						} else {
							resource.Comic comic = null;
							// Create types 2 and 3 take the comic at serialIndex_; other create
							// types take the last comic in comicList_.
							if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3) {
								comic = ap_.GetComic(ap_.player.serialIndex_);
							} else {
								comic = (resource.Comic)ap_.comicList_.LastElement();
							}
							// Picture, production, develop and unique go to AddParam slots 0, 1, 2
							// and 3.
							int wk = 0;
							if (paramUpType_ == PARAM_UP_PICTURE) {
								wk = 0;
							}
							if (paramUpType_ == PARAM_UP_PRODUCTION) {
								wk = 1;
							}
							if (paramUpType_ == PARAM_UP_DEVELOP) {
								wk = 2;
							}
							if (paramUpType_ == PARAM_UP_UNIQUE) {
								wk = 3;
							}
							comic.AddParam(wk, paramUpPoint_);
						}
					}
				}
			}
			// OBJ_TYPE_BALLOON
			if (objType_ == OBJ_TYPE_BALLOON) {
				// The life is decremented before the test, so a life of 30 gives 30 calls that
				// return false.
				balloonLifeTime_--;
				if (balloonLifeTime_ < 0)  {
					return true;
				}
			}
			// OBJ_TYPE_QUALITY_UP_POINT
			if (objType_ == OBJ_TYPE_QUALITY_UP) {
				// Until the wait reaches 0 the marker returns false before moving, and Draw shows
				// it only after the wait goes below 0. With a wait of 0, the first call already
				// moves it.
				qualityUpPointWait_--;
				if (0 < qualityUpPointWait_) {
					return false;
				}
				if (qualityUpPointStep_ == 0) {
					qualityUpPointFrame_++;
					// The rise per frame is 204 times the frame number squared, so the total grows
					// with the sum of squares. Starting from y 93, after 15 frames y is 31 pixels
					// and after 16 it is 18, which is below 27, so the marker switches on frame
					// 16.
					int wk = 204 * qualityUpPointFrame_ * (qualityUpPointFrame_ * 10 / 10);
					pos_.y -= wk;
					if (pos_.y / 4096 < 27) {
						qualityUpPointFrame_ = 0;
						qualityUpPointStep_++;
						pos_.y = 0;
						// Restarts at y 0 above the drop column for its type, with the frame count
						// reset for the fall.
						pos_.x = (97 + qualityUpPointType_ * 28) * 4096;
					}
				} else {
					qualityUpPointFrame_++;
					// Integer halving makes the fall per frame 0, 204, 306, 816 and so on for
					// frames 1, 2, 3, 4.
					int wk = 102 * qualityUpPointFrame_ * (qualityUpPointFrame_ / 2);
					pos_.y += wk;
					// The marker is finished once it falls past pixel 93, the row it started on.
					if (93 < pos_.y / 4096) {
						return true;
					}
				}
			}
			// OBJ_TYPE_GROW_STAR
			if (objType_ == OBJ_TYPE_GROW_STAR) {
				// Each run has nine moving calls, with ratios 90 down to 10; the tenth call either
				// restarts or ends.
				growStarLifeRatio_ -= 10;
				if (0 < growStarLifeRatio_) {
					// The speed is the start speed scaled by the ratio, so the star slows as it
					// moves. Example: start speed x is 10 pixels (40960) and the ratio is 50, so
					// speed x becomes 20480, half a start step.
					speed_.x = growStarDefSpeed_.x * growStarLifeRatio_ / 100;
					speed_.y = growStarDefSpeed_.y * growStarLifeRatio_ / 100;
					pos_.Add(speed_);
				} else {
					growStarLoopNum_--;
					// Restarts from the stored start while runs remain. With loopNum 1 the star
					// ends after its first run.
					if (0 < growStarLoopNum_) {
						growStarLifeRatio_ = 100;
						pos_.Copy(growStarDefPos_);
						speed_.Copy(growStarDefSpeed_);
					} else {
						return true;
					}
				}
			}
			// OBJ_TYPE_MINI_HUMAN
			if (objType_ == OBJ_TYPE_MINI_HUMAN) {
				// Passes the row length minus one, 3, as the loop limit of the frame counter. Draw
				// uses that counter's pass count to pick the animList frame.
				animeCount_.CountTypePassCountLoop(false, animList[angle_].Length - 1);
				int wkAdd = 0;
				// The stopping point moves 20 pixels: -20 for angle 0 and +20 for angle 1.
				if (angle_ == ANGLE_LEFT_OR_DOWN) {
					wkAdd = -20;
				}
				if (angle_ == ANGLE_RIGHT_OR_DOWN) {
					wkAdd = 0 + 20;
				}
				int diffx = 0;
				int diffy = 0;
				if (miniHumanMode_ == MINI_HUMAN_MODE_COMIC) {
					// The COMIC target puts the character centre (x + 7) at 120 plus the shift,
					// and its top at 116.
					diffx = 120 - (pos_.x / 4096 + 7) + wkAdd;
					diffy = 121 - pos_.y / 4096 - 5 - 5 + 5;
				}
				// Mode 2 heads for 20 pixels past the screen edge in the walking direction, with
				// its top at 140.
				if (miniHumanMode_ == 2) {
					if (speed_.x < 0) {
						diffx = 0 - pos_.x / 4096 - 20;
					} else {
						diffx = 240 - pos_.x / 4096 + 20;
					}
					diffy = 120 - pos_.y / 4096 - 5 - 5 + 5 + 20 + 5;
				}
				// Within 30 pixels of the stop in COMIC mode, the character closes in at one pixel
				// per call. Distances are in pixels; vx and vy scale 0x1000 (4096, one pixel) by
				// the unit vector in hundredths. Example: diffx 20 and diffy 0 give diff 20, so vx
				// = 4096 * 100 / 100 = 4096.
				if (java.lang.JMath.Abs(diffx) <= 30 && miniHumanMode_ == MINI_HUMAN_MODE_COMIC) {
					// -1 hides the balloon, since Draw needs a life above 0.
					miniHumanBalloonLife_ = -1;
					int diff = mySystem.ui.CanvasEx.Sqrt(gc_, (diffx * diffx + diffy * diffy));
					if (1 < diff) {
						int vx = 0x0001000;
						int vy = 0x0001000;
						vx = vx * (diffx * 100 / diff) / 100;
						vy = vy * (diffy * 100 / diff) / 100;
						pos_.Add(vx, vy);
					} else {
						// Once it has arrived, action mode 1 waits on the go-home fields, while
						// any other action mode leaves at once.
						if (miniHumanActionMode_ == 1) {
							if (miniHumanGoHomeFlag_ == 0) {
								miniHumanGoHomeWait_--;
								if (miniHumanGoHomeWait_ < 0) {
									miniHumanMode_ = 2;
								}
							}
						} else {
							miniHumanMode_ = 2;
						}
						if (miniHumanMode_ == 2) {
							// On a successful roll, a balloon is picked from the row for the
							// action mode, and repeated ids in row 1 weight the draw.
							// miniHumanActionMode_ has to be 0 or 1 to index this table.
							if (mySystem.ui.CanvasEx.GetRandInt(gc_, 100) <= 20) {
								int[][] opList = new int[][] {
									new[] { BALLOON_YOSHI_YOSHI, BALLOON_DOKI_DOKI, BALLOON_KAETA, BALLOON_YOKATTA },
									new[] { BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_HAYAKU_KAEROU, BALLOON_IMAITI, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_HAYAKU_KAEROU, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_HAYAKU_KAEROU, BALLOON_IMAITI, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_MANZOKUDA, BALLOON_YOKATTA, BALLOON_SUBARASHII, BALLOON_II_SAKUHINDA, BALLOON_HAYAKU_KAEROU, BALLOON_IMAITI, BALLOON_SAIAKUDA }
								};
								miniHumanBalloonType_ = opList[miniHumanActionMode_][mySystem.ui.CanvasEx.GetRandInt(gc_, opList[miniHumanActionMode_].Length)];
								miniHumanBalloonLife_ = 15;
							}
							// The character drops 5 pixels as it switches to leaving.
							pos_.y += 5 * 4096;  
						}
					}
				} else if (java.lang.JMath.Abs(diffx) <= 100 && miniHumanMode_ == MINI_HUMAN_MODE_COMIC) {
					// Within 100 pixels in COMIC mode, the balloon is enabled and its life counts
					// down, while the character closes in at two pixels per call until within 2
					// pixels. Coming from the far branch with a life of 15, the balloon shows for
					// 14 calls.
					miniHumanBalloonFlag_ = 0;
					miniHumanBalloonLife_--;
					int diff = mySystem.ui.CanvasEx.Sqrt(gc_, (diffx * diffx + diffy * diffy));
					if (2 < diff) {
						int vx = 0x0002000;
						int vy = 0x0002000;
						vx = vx * (diffx * 100 / diff) / 100;
						vy = vy * (diffy * 100 / diff) / 100;
						pos_.Add(vx, vy);
					}
				} else if (miniHumanMode_ == 2) {
					// Within 100 pixels of the exit point it walks at its own speed and is
					// finished past x -20 or 260. Farther away, it first homes in at two pixels
					// per call.
					if (java.lang.JMath.Abs(diffx) <= 100) {
						pos_.x += speed_.x;
						if (speed_.x < 0) {
							if (pos_.x < -20 * 4096) {
								return true;
							}
						} else {
							if (260 * 4096 < pos_.x) {
								return true;
							}
						}
					} else {
						int diff = mySystem.ui.CanvasEx.Sqrt(gc_, (diffx * diffx + diffy * diffy));
						if (2 < diff) {
							int vx = 0x0002000;
							int vy = 0x0002000;
							vx = vx * (diffx * 100 / diff) / 100;
							vy = vy * (diffy * 100 / diff) / 100;
							pos_.Add(vx, vy);
						}
					}
				} else {
					// Far from the stop, or in MOVIE mode, the character walks at its set speed
					// with the balloon life kept at 15. Only MOVIE walkers end here at the screen
					// edges; COMIC walkers keep walking until they enter the 100-pixel range.
					miniHumanBalloonLife_ = 15;
					pos_.x += speed_.x;
					if (miniHumanMode_ == MINI_HUMAN_MODE_MOVIE) {
						if (speed_.x < 0) {
							if (pos_.x < -20 * 4096) {
								return true;
							}
						} else {
							if (260 * 4096 < pos_.x) { 
								return true;
							}
						}
					}
				}
			}
			// OBJ_TYPE_ITEM
			if (objType_ == OBJ_TYPE_ITEM) {
				itemAnimCount_ += 4;
			}
			return false;
		}

		//-----------------------------------
		// Draw //
		//-----------------------------------
		public void Draw(bririlin.unity.ui.Graphics g) {
			// Draws with no vertical offset; only items use the offset.
			Draw(g, 0);
		}

		/// <summary>
		/// Renders whichever kind objType_ names. Param popups, balloons and items take their
		/// positions as pixels, while the other kinds divide by 4096.
		/// </summary>
		public void Draw(bririlin.unity.ui.Graphics g, int offSet_y) {
			// OBJ_TYPE_PARAM_UP
			if (objType_ == OBJ_TYPE_PARAM_UP) {
				// Nothing is drawn until the pass count exceeds the wait, matching when Process
				// starts to move the popup.
				if (animeCount_.GetPassCount() <= paramWait_) {
					return;
				}
				// Jump step for the icon. Each later entry lags one step behind the one before it,
				// which gives a ripple from the icon to the label.
				int wk = animeCount_.GetPassCount() - paramWait_ - 2;
				int xTweak = -5;
				// The defaults cover PARAM_UP_KNOW; the other kinds replace the source image and
				// region below.
				int mp_imgID = 2;
				int mp_off_u = 194;
				int mp_off_v = 179;
				int mp_off_width = 15;
				int mp_off_height = 16;
				if (paramUpType_ == PARAM_UP_POW) {
					mp_imgID = 2;
					mp_off_u = 194;
					mp_off_v = 163;
					mp_off_width = 15;
					mp_off_height = 16;
				}
				if (paramUpType_ == PARAM_UP_EXP) {
					mp_imgID = 7;
					mp_off_u = 86;
					mp_off_v = 149;
					mp_off_width = 16;
					mp_off_height = 16;
					xTweak = -5;
				}
				if (paramUpType_ == ObjectBase.PARAM_UP_PICTURE) {
					mp_imgID = 78;
					mp_off_u = 0;
					mp_off_v = 0;
					mp_off_width = 18;
					mp_off_height = 18;
					xTweak = -5;
				}
				if (paramUpType_ == ObjectBase.PARAM_UP_PRODUCTION) {
					mp_imgID = 78;
					mp_off_u = 18;
					mp_off_v = 0;
					mp_off_width = 18;
					mp_off_height = 18;
					xTweak = -5;
				}
				if (paramUpType_ == ObjectBase.PARAM_UP_DEVELOP) {
					mp_imgID = 78;
					mp_off_u = 36;
					mp_off_v = 0;
					mp_off_width = 18;
					mp_off_height = 18;
					xTweak = -5;
				}
				if (paramUpType_ == ObjectBase.PARAM_UP_UNIQUE) {
					mp_imgID = 78;
					mp_off_u = 54;
					mp_off_v = 0;
					mp_off_width = 18;
					mp_off_height = 18;
					xTweak = -5;
				}
				// Before the jump starts (step below 0) the sprite is drawn at its position; after
				// that it is lifted by TJump[step] + 2.
				if (wk < 0) {
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(mp_imgID), pos_.x + xTweak, pos_.y, mp_off_u, mp_off_v, mp_off_width, mp_off_height);
				} else {
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(mp_imgID), pos_.x + xTweak, pos_.y - (TJump[wk] + 2), mp_off_u, mp_off_v, mp_off_width, mp_off_height);
				}
				for (int ix=0 ; ix<paramUpNum_.Length ; ix++) {
					wk--;
					if (wk < 0) {
						if (ix == paramUpNum_.Length - 1) {
							if (paramUpNum_[ix].paramUpType_ == PARAM_UP_KNOW) {
								mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(39), paramUpNum_[ix].pos_.x + 2, paramUpNum_[ix].pos_.y, 64, 2, 25, 10);
							} else {
								mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(39), paramUpNum_[ix].pos_.x + 2, paramUpNum_[ix].pos_.y, 16, 3, 17, 9);
							}
						} else {
							// Digit sprites are 8 by 9 cells starting at u 131 on row v 203, one
							// cell per digit value.
							mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), paramUpNum_[ix].pos_.x, paramUpNum_[ix].pos_.y, 131 + paramUpNum_[ix].paramUpPoint_ * 8, 16 * 12 + 11, 8, 9);
						}
					} else {
						if (ix == paramUpNum_.Length - 1) {
							if (paramUpNum_[ix].paramUpType_ == PARAM_UP_KNOW) {
								mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(39), paramUpNum_[ix].pos_.x + 2, paramUpNum_[ix].pos_.y - (TJump[wk] + 2), 64, 2, 25, 10);
							} else {
								mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(39), paramUpNum_[ix].pos_.x + 2, paramUpNum_[ix].pos_.y - (TJump[wk] + 2), 16, 3, 17, 9);
							}
						} else {
							mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), paramUpNum_[ix].pos_.x, paramUpNum_[ix].pos_.y - (TJump[wk] + 2), 131 + paramUpNum_[ix].paramUpPoint_ * 8, 16 * 12 + 11, 8, 9);
						}
					}
				}
			}
			// OBJ_TYPE_BALLOON
			if (objType_ == OBJ_TYPE_BALLOON) {
				// A 72 by 18 frame from image 7, with a 5 by 5 tail 32 pixels right and 16 down.
				// The text sprite is then anchored inside the frame box.
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), pos_.x, pos_.y, 2, 130, 72, 18);
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), pos_.x + 32, pos_.y + 16, 74, 130, 5, 5);
				mySystem.lib.graphics.MySprite mySp = balloonList[balloonType_];
				int[] opList = mySystem.ui.GraphicsEx.GetAnchorPos(mySp.w, mySp.h, pos_.x, pos_.y, 72, 18, 2);
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(8), mySp, opList[0], opList[1]);
			}
			// OBJ_TYPE_QUALITY_UP
			if (objType_ == OBJ_TYPE_QUALITY_UP) {
				int u = 81 + qualityUpPointType_ * 16;
				int v = 102;
				// Hidden while the wait has not yet gone below 0.
				if (qualityUpPointWait_ < 0) {
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), pos_.x/4096, pos_.y/4096, u, v, 18, 16);
				}
			}
			// OBJ_TYPE_GROW_STAR
			if (objType_ == OBJ_TYPE_GROW_STAR) {
				// Passes the life ratio against 100 to the render mode around the mark; the ratio
				// falls by 10 per Process call.
				mySystem.ui.GraphicsEx.SetRenderMode2(g, 1, growStarLifeRatio_, 100);
				resource.EventWindow.DrawMark(g, pos_.x/4096, pos_.y/4096, 2);
				g.SetRenderMode(0, 255, 0);
			}
			// OBJ_TYPE_MINI_HUMAN
			if (objType_ == OBJ_TYPE_MINI_HUMAN) {
				mySystem.lib.geom.Vector2D wk = animList[angle_][animeCount_.GetPassCount()];
				// COMIC walkers are clipped: angle 0 to the area from x 124 rightward, and angle 1
				// to x below 117.
				if (miniHumanMode_ == MINI_HUMAN_MODE_COMIC) {
					if (angle_ == ANGLE_LEFT_OR_DOWN) {
						mySystem.ui.GraphicsEx.SetClipEx(g, 124, 0, 120, 240);
					}
					if (angle_ == ANGLE_RIGHT_OR_DOWN) {
						mySystem.ui.GraphicsEx.SetClipEx(g, 0, 0, 117, 240);
					}
				}
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.guestImage.GetImg(miniHumanIndex_), pos_.x/4096, pos_.y/4096, wk.x, wk.y, 14, 21);
				// The balloon needs the 100-pixel flag, a set balloon and life left. It sits 30
				// pixels left of the character and 21 pixels above it.
				if (miniHumanBalloonFlag_ == 0 && miniHumanBalloonType_ != int.MinValue && 0 < miniHumanBalloonLife_) {
					int bx = pos_.x/4096 - 10 - 20 + 10 - 10;
					int by = pos_.y/4096 - 21;
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), bx, by, 2, 130, 72, 18);
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), bx + 32, by + 16, 74, 130, 5, 5);
					mySystem.lib.graphics.MySprite mySp = balloonList[miniHumanBalloonType_];
					int[] opList = mySystem.ui.GraphicsEx.GetAnchorPos(mySp.w, mySp.h, bx, by, 72, 18, 2);
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(8), mySp, opList[0], opList[1]);
				}
				// The clip is cleared under the same test that set it.
				if (miniHumanMode_ == MINI_HUMAN_MODE_COMIC) {
					mySystem.ui.GraphicsEx.ClearClipEx(g);
				}
			}
			// OBJ_TYPE_ITEM
			if (objType_ == OBJ_TYPE_ITEM) {
				// The bob offset comes from the sine helper over itemAnimCount_ * 2. The item is
				// drawn 7 pixels above its position plus the caller's offset.
				int bobY = 2 * mySystem.ui.CanvasEx.Sin(gc_, itemAnimCount_ * 2) / 10000;
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(20), pos_.x, (pos_.y + bobY) - 7 + offSet_y, u_, v_, 16, 16);			
			}
		}

		/// <summary>
		/// Parses a trophy line with fields in the order name, mode, image id, effect. The date and
		/// company fields stay 0 until LoadTrophy(stream) fills them.
		/// </summary>
		public static ObjectBase LoadTrophy(string txt) {
			ObjectBase obj = new ObjectBase(OBJ_TYPE_TROPHY);
			string[] opList = mySystem.ui.CanvasEx.Split(txt, ",");
			int ix = 0;
			obj.name_ = opList[ix++];
			obj.mode_ = java.lang.JInteger.ParseInt(opList[ix++]);
			obj.imgID_ = java.lang.JInteger.ParseInt(opList[ix++]);
			obj.effectScr_ = java.lang.JInteger.ParseInt(opList[ix++]);
			return obj;
		}

		/// <summary>
		/// Writes year, month, date and company; LoadTrophy reads them in the same order.
		/// </summary>
		public void SaveTrophy(java.io.DataOutputStream var_out) {
			mySystem.io.MyConnection.WriteInt(var_out, getYear_);
			mySystem.io.MyConnection.WriteInt(var_out, getMonth_);
			mySystem.io.MyConnection.WriteInt(var_out, getDate_);
			mySystem.io.MyConnection.WriteInt(var_out, getCompany_);
		}

		public void LoadTrophy(java.io.DataInputStream var_in) {
			getYear_ = mySystem.io.MyConnection.ReadInt(var_in);
			getMonth_ = mySystem.io.MyConnection.ReadInt(var_in);
			getDate_ = mySystem.io.MyConnection.ReadInt(var_in);
			getCompany_ = mySystem.io.MyConnection.ReadInt(var_in);
		}


	}
}
