/*
 * Builds, in Awake, every named clip collection the game uses and turns a collection name plus an
 * alias into a new AudioSourceX whose clip is loaded through Resources. Several collection names
 * exist once per GameMode, and lookups return the one matching the game controller's current mode,
 * so the same call plays different files in AR and ZH. Update keeps an ambient loop and a
 * repeating discussion coroutine running while the game is in the splash state, and restarts both
 * when the mode changes. The game-state event handler lowers or fades ambience and stops
 * discussions once the game leaves splash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioController : MonoBehaviour
{

	private static AudioController instance;
	private GameController gameController;

	/// <summary>
	/// Filled only by CreateAudioClipCollection during Awake; GetAudioClipCollection scans it in
	/// insertion order, and names may repeat across game modes.
	/// </summary>
	public List<AudioClipCollection> collections = new List<AudioClipCollection>();

	private GameObject collectionsContainerObject;

	private AudioListener audioListener;
	public bool mute;

	/// <summary>
	/// Root folder under Resources; PlayAudioClip builds paths as baseFolder/collection folder/clip
	/// name.
	/// </summary>
	private string baseFolder = "Audio";

	/// <summary>
	/// Current ambient loop. When it is null, Update starts a new one on the next splash frame;
	/// leaving splash with in-game ambience disabled fades it and sets it null.
	/// </summary>
	private AudioSourceX ambientAudio;
	private AudioSourceX ambientAudioAR;
	private AudioSourceX ambientAudioZH;

	/// <summary>
	/// Cleared each time discussions are stopped, by either the state handler or a mode change.
	/// </summary>
	private AudioSourceX discussionAudio;
	/// <summary>
	/// True until the discussion coroutine has taken its short first delay; it is reset to true
	/// whenever discussions stop, so the next cycle again starts after 14 seconds.
	/// </summary>
	private bool firstDiscussion = true;

	/// <summary>
	/// Next row of discussions_zh to play; its values 0, 1 and 2 match the aliases that
	/// CreateAudioClipCollection generates for that collection's empty aliases.
	/// </summary>
	private int discussionZHIndex = 0;
	/// <summary>
	/// Mode seen on an earlier splash frame; Update compares it with the controller's mode to
	/// detect a switch.
	/// </summary>
	private GameMode gameModeLast;

	private AudioSourceX grind;

	#region static singleton
	/***********************************************
	 *	STATIC SINGLETON
	 */
	public static AudioController Instance
	{
		get
		{
			// Found lazily with FindObjectOfType and cached; if no AudioController exists it stays
			// null and the search repeats on the next access.
			if( instance == null )
			{
				instance = (AudioController) FindObjectOfType(typeof(AudioController));
			}
			
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// Fixed volume per AudioType, and any type not listed gets 1.0. In this class it is read only
	/// for ambience, which the in-game handler scales down by dividing by 4.
	/// </summary>
	public float GetVolume(AudioType ptype)
	{
		if(ptype == AudioType.Ambient)
		{
			return 0.8f;
		}
		else if(ptype == AudioType.Voices)
		{
			return 1.0f;
		}
		else if(ptype == AudioType.Music)
		{
			return 0.8f;
		}
		else if(ptype == AudioType.BowlsAR)
		{
			return 0.3f;
		}
		else if(ptype == AudioType.BowlsZH)
		{
			return 1.0f;
		}
		else if(ptype == AudioType.Effects)
		{
			return 0.8f;
		}
		else 
		{
			return 1.0f;
		}
	}



	#region Inherited main functions

	/***********************************************
	 * 	INHERITED MAIN FUNCTIONS
	 */
	void Awake()
	{
		// Cached for Update and the discussion coroutine, which read its State and GameMode.
		gameController = GameController.Instance;

		audioListener = GetComponent<AudioListener>();

		// From here on, game state changes arrive through HandleEventSetGameState.
		EventManager.EventSetGameState += HandleEventSetGameState;



		// auto add AudioListener to GameObject
		if(!audioListener)
		{
			audioListener = gameObject.AddComponent(typeof(AudioListener)) as AudioListener;
		}

		// unmute on ready outside the editor

		if(!Application.isEditor)
		{
			// Outside the editor the mute flag is forced off and the listener is enabled once;
			// Update applies mute only inside the editor.
			mute = false;
			audioListener.enabled = true;
		}

		// create audio clips

		collectionsContainerObject = GameController.Instance.CreateEmpty("Audio clip collections", transform);

		{
			// Each row is {alias, clip file name}. Ambience uses a separate collection name per
			// mode because Update builds the name from the lower-cased GameMode; both collections
			// use the alias ambient.
			string[,] clipsA = new string[1, 2]
			{
				{"ambient", "ambient_ar"}
			};
			CreateAudioClipCollection("ambient_ar", "Ambient", AudioType.Ambient, clipsA);

			string[,] clipsB = new string[1, 2]
			{
				{"ambient", "03_ZueriAmbi_Loop"}
			};
			CreateAudioClipCollection("ambient_zh", "Ambient", AudioType.Ambient, clipsB);

			// Discussions

			string[,] discAR = new string[3, 2]
			{
				{string.Empty, "Apz_Diskussion_1"},
				{string.Empty, "Apz_Diskussion_2-cut"},
				{string.Empty, "Apz_Diskussion_3"}
			};
			// Empty aliases are replaced by row indices, so these three rows become 0, 1 and 2.
			// The AR set is played at random and the ZH set in that order.
			CreateAudioClipCollection("discussions_ar", "Diskussionen/AR", AudioType.Voices, discAR);

			string[,] discZH = new string[3, 2]
			{
				{string.Empty, "ZH_Diskussion_1"},
				{string.Empty, "ZH_Diskussion_2-02"},
				{string.Empty, "ZH_Diskussion_3"}
			};
			CreateAudioClipCollection("discussions_zh", "Diskussionen/ZH", AudioType.Voices, discZH);

			// Schellen

			string[,] bellsAR = new string[3, 2]
			{
				{"high", "Schellenklang_hoch"},
				{"medium", "Schellenklang_mittel"},
				{"low", "Schellenklang_tief"}
			};
			// bells is registered twice, once per GameMode. GetAudioClipCollection returns the one
			// for the current mode, so callers use one name and the same aliases high, medium and
			// low in both modes.
			CreateAudioClipCollection("bells", "Schellen", AudioType.Effects, GameMode.AR, bellsAR);

			string[,] bellsZH = new string[3, 2]
			{
				{"high", "Schellen_ZH_hoch"},
				{"medium", "Schellen_ZH_mittel"},
				{"low", "Schellen_ZH_tief"}
			};
			CreateAudioClipCollection("bells", "Schellen", AudioType.Effects, GameMode.ZH, bellsZH);

			// music

			string[,] clipsAR = new string[8, 2]
			{
				{"yodel_1_stage_1", "yodel_1_stage_1"},
				{"yodel_1_stage_2", "yodel_1_stage_2"},
				{"yodel_1_stage_3", "yodel_1_stage_3"},
				{"yodel_1_stage_4", "yodel_1_stage_4+"},
				{"yodel_2_stage_1", "yodel_2_stage_1"},
				{"yodel_2_stage_2", "yodel_2_stage_2"},
				{"yodel_2_stage_3", "yodel_2_stage_3"},
				{"yodel_2_stage_4", "yodel_2_stage_4+"}
			};
			// Aliases hide file names. In AR, alias yodel_1_stage_4 loads
			// Audio/Yodel/yodel_1_stage_4+; in ZH the music collection's march_stage_4 loads
			// Audio/Marsch/Marsch_v2_Stufe_3-2.
			CreateAudioClipCollection("music", "Yodel", AudioType.Music, GameMode.AR, clipsAR);

			string[,] clipsZH = new string[4, 2]
			{
				{"march_stage_1", "Marsch_v2_Stufe_1"},
				{"march_stage_2", "Marsch_v2_Stufe_2"},
				{"march_stage_3", "Marsch_v2_Stufe_3-1"},
				{"march_stage_4", "Marsch_v2_Stufe_3-2"}
			};
			CreateAudioClipCollection("music", "Marsch", AudioType.Music, GameMode.ZH, clipsZH);
			
			// bowls

			string[,] clips1 = new string[2, 2]
			{
				{"in", "talerbecken_begleitung_einwurf"},
				{"loop", "talerbecken_begleitung_loop"}
			};
			// Collections created without a GameMode argument get GameMode.Undefined and match in
			// every mode.
			CreateAudioClipCollection("backing_bowls", "Bowls/Talerbecken Begleitung", AudioType.BowlsAR, clips1);
			
			string[,] clips2 = new string[3, 2]
			{
				{"in", "Schuessel klein_Einwurf"},
				{"loop", "Schuessel klein_Loop kurz"},
				{"out", "Schuessel klein_Rausnehmen1"}
			};
			// The name uses the enum member's text, so this collection is bowl_Talerbecken1, and
			// callers must build the same string from a BowlType. Each bowl has the aliases in,
			// loop and out; backing_bowls has only in and loop.
			CreateAudioClipCollection("bowl_" + BowlType.Talerbecken1.ToString(), "Bowls/Talerbecken-1", AudioType.BowlsAR, clips2);
			
			string[,] clips3 = new string[3, 2]
			{
				{"in", "Schuessel klein_M1_Einwurf"},
				{"loop", "Schuessel klein_M1_Loop kurz"},
				{"out", "Schuessel klein_M1_Rausnehmen1"}
			};
			CreateAudioClipCollection("bowl_" + BowlType.Talerbecken2.ToString(), "Bowls/Talerbecken-2", AudioType.BowlsAR, clips3);
			
			string[,] clips4 = new string[3, 2]
			{
				{"in", "Schuessel klein_M2_Einwurf"},
				{"loop", "Schuessel klein_M2_Loop kurz"},
				{"out", "Schuessel klein_M2_Rausnehmen1"}
			};
			CreateAudioClipCollection("bowl_" + BowlType.Talerbecken3.ToString(), "Bowls/Talerbecken-3", AudioType.BowlsAR, clips4);

			string[,] clips5 = new string[3, 2]
			{
				{"in", "S4_Einwurf_1-02"},
				{"loop", "S4_Loop_kurz"},
				{"out", "S4_Rausfliegen_1-02"}
			};
			CreateAudioClipCollection("bowl_" + BowlType.Salatsieb.ToString(), "Bowls/Salatsieb", AudioType.BowlsZH, clips5);

			string[,] clips6 = new string[3, 2]
			{
				{"in", "S3_Einwurf_1-02"},
				{"loop", "S3_Loop_kurz"},
				{"out", "S3_Rausfliegen_1-02"}
			};
			CreateAudioClipCollection("bowl_" + BowlType.Dinosaurier.ToString(), "Bowls/Dinosaurier", AudioType.BowlsZH, clips6);

			string[,] clips7 = new string[3, 2]
			{
				{"in", "S2_Einwurf_1"},
				{"loop", "S2_Loop_kurz"},
				{"out", "S2_Rausfliegen_1-02"}
			};
			CreateAudioClipCollection("bowl_" + BowlType.Keramik.ToString(), "Bowls/Keramik", AudioType.BowlsZH, clips7);

			// juchzers

			// AR
			string[,] clips8 = new string[4, 2]
			{
				{"juchzer_1", "juchzer01"},
				{"juchzer_2", "juchzer02"},
				{"juchzer_3", "juchzer03"},
				{"juchzer_4", "juchzer04"}
			};
			// AR juchzer rows have named aliases, while the ZH rows are empty and become 0 to 5. A
			// caller asking for juchzer_1 therefore finds nothing in ZH; only numeric aliases or
			// random playback reach those clips.
			CreateAudioClipCollection("juchzer", "Juchzer/AR", AudioType.Voices, GameMode.AR, clips8);
			
			// ZH
			string[,] clips8zh = new string[6, 2]
			{
				{string.Empty, "ZH_SpeakerD_pos_5"},
				{string.Empty, "ZH_SpeakerE_pos_03"},
				{string.Empty, "ZH_SpeakerE_pos_04"},
				{string.Empty, "ZH_SpeakerE_pos_13"},
				{string.Empty, "ZH_SpeakerF_pos_4"},
				{string.Empty, "ZH_SpeakerF_pos_5"}
			};
			CreateAudioClipCollection("juchzer", "Juchzer/ZH", AudioType.Voices, GameMode.ZH, clips8zh);

			// comments

			// AR - positiv
			string[,] clips9 = new string[14, 2]
			{
				{string.Empty, "Apz_SpeakerA_pos_1"},
				{string.Empty, "Apz_SpeakerA_pos_2"},
				{string.Empty, "Apz_SpeakerA_pos_3"},
				{string.Empty, "Apz_SpeakerB_pos_1"},
				{string.Empty, "Apz_SpeakerB_pos_2"},
				{string.Empty, "Apz_SpeakerB_pos_3"},
				{string.Empty, "Apz_SpeakerC_pos_1"},
				{string.Empty, "Apz_SpeakerC_pos_2"},
				{string.Empty, "Apz_SpeakerC_pos_3"},
				{string.Empty, "Apz_SpeakerC_pos_4"},
				{string.Empty, "V1_Au went soes nuez_Stimme1"},
				{string.Empty, "V1_Du chasch globi_Stimme1"},
				{string.Empty, "V1_En aalti Chatz momo_Stimme1"},
				{string.Empty, "V1_Went no so wiitemascht_Stimme1"}
			};
			// The comment sets use four names, comments_good, comments_mediocre, comments_bad and
			// comments_fail, each once per mode with index aliases, so they are reached by number
			// or through the random play methods.
			CreateAudioClipCollection("comments_good", "Sprueche/Positiv/AR", AudioType.Voices, GameMode.AR, clips9);

			// ZH - positiv
			string[,] clips9zh = new string[22, 2]
			{
				{string.Empty, "ZH_SpeakerD_pos_1"},
				{string.Empty, "ZH_SpeakerD_pos_2"},
				{string.Empty, "ZH_SpeakerD_pos_3"},
				{string.Empty, "ZH_SpeakerD_pos_4"},
				{string.Empty, "ZH_SpeakerD_pos_6"},
				{string.Empty, "ZH_SpeakerE_pos_01"},
				{string.Empty, "ZH_SpeakerE_pos_02"},
				{string.Empty, "ZH_SpeakerE_pos_05"},
				{string.Empty, "ZH_SpeakerE_pos_06"},
				{string.Empty, "ZH_SpeakerE_pos_07"},
				{string.Empty, "ZH_SpeakerE_pos_08"},
				{string.Empty, "ZH_SpeakerE_pos_09"},
				{string.Empty, "ZH_SpeakerE_pos_11"},
				{string.Empty, "ZH_SpeakerE_pos_12"},
				{string.Empty, "ZH_SpeakerE_pos_14"},
				{string.Empty, "ZH_SpeakerE_pos_15"},
				{string.Empty, "ZH_SpeakerE_pos_17"},
				{string.Empty, "ZH_SpeakerF_pos_2"},
				{string.Empty, "ZH_SpeakerF_pos_3"},
				{string.Empty, "ZH_SpeakerF_pos_6"},
				{string.Empty, "ZH_SpeakerF_pos_7"},
				{string.Empty, "ZH_SpeakerF_pos_8"}
			};
			CreateAudioClipCollection("comments_good", "Sprueche/Positiv/ZH", AudioType.Voices, GameMode.ZH, clips9zh);

			// AR - mittelmaessig
			string[,] clips10 = new string[19, 2]
			{
				{string.Empty, "Apz_SpeakerA_mima_1"},
				{string.Empty, "Apz_SpeakerA_mima_2"},
				{string.Empty, "Apz_SpeakerA_mima_3"},
				{string.Empty, "Apz_SpeakerA_mima_4"},
				{string.Empty, "Apz_SpeakerA_mima_5"},
				{string.Empty, "Apz_SpeakerB_mima_1"},
				{string.Empty, "Apz_SpeakerB_mima_2"},
				{string.Empty, "Apz_SpeakerB_mima_3"},
				{string.Empty, "Apz_SpeakerB_mima_4"},
				{string.Empty, "Apz_SpeakerB_mima_5"},
				{string.Empty, "Apz_SpeakerB_mima_6"},
				{string.Empty, "Apz_SpeakerB_mima_7"},
				{string.Empty, "Apz_SpeakerC_mima_1"},
				{string.Empty, "Apz_SpeakerC_mima_2"},
				{string.Empty, "Apz_SpeakerC_mima_3"},
				{string.Empty, "V1_Choentsch ebe hoeneschi_Stimme1"},
				{string.Empty, "V1_Gets no nebis_Stimme1"},
				{string.Empty, "V1_Hescht enad zwo_Stimme1"},
				{string.Empty, "V1_Stoellsch di wie_Stimme1"}
			};
			CreateAudioClipCollection("comments_mediocre", "Sprueche/Mittelmaessig/AR", AudioType.Voices, GameMode.AR, clips10);

			// ZH - mittelmaessig
			string[,] clips10zh = new string[26, 2]
			{
				{string.Empty, "ZH_SpeakerD_mima_1"},
				{string.Empty, "ZH_SpeakerD_mima_2"},
				{string.Empty, "ZH_SpeakerD_mima_3"},
				{string.Empty, "ZH_SpeakerD_mima_4"},
				{string.Empty, "ZH_SpeakerD_mima_5"},
				{string.Empty, "ZH_SpeakerD_mima_6"},
				{string.Empty, "ZH_SpeakerD_mima_7"},
				{string.Empty, "ZH_SpeakerE_mima_1"},
				{string.Empty, "ZH_SpeakerE_mima_3"},
				{string.Empty, "ZH_SpeakerE_mima_4"},
				{string.Empty, "ZH_SpeakerE_mima_5"},
				{string.Empty, "ZH_SpeakerE_mima_6"},
				{string.Empty, "ZH_SpeakerE_mima_7"},
				{string.Empty, "ZH_SpeakerE_mima_8"},
				{string.Empty, "ZH_SpeakerE_mima_9"},
				{string.Empty, "ZH_SpeakerE_mima_10"},
				{string.Empty, "ZH_SpeakerE_mima_11"},
				{string.Empty, "ZH_SpeakerF_mima_1"},
				{string.Empty, "ZH_SpeakerF_mima_2"},
				{string.Empty, "ZH_SpeakerF_mima_4"},
				{string.Empty, "ZH_SpeakerF_mima_5"},
				{string.Empty, "ZH_SpeakerF_mima_6"},
				{string.Empty, "ZH_SpeakerF_mima_7"},
				{string.Empty, "ZH_SpeakerF_mima_8"},
				{string.Empty, "ZH_SpeakerF_mima_9"},
				{string.Empty, "ZH_SpeakerF_mima_10"}
			};
			CreateAudioClipCollection("comments_mediocre", "Sprueche/Mittelmaessig/ZH", AudioType.Voices, GameMode.ZH, clips10zh);


			// AR - bad
			string[,] clips11 = new string[22, 2]
			{
				{string.Empty, "Apz_SpeakerA_neg_1"},
				{string.Empty, "Apz_SpeakerA_neg_2"},
				{string.Empty, "Apz_SpeakerA_neg_3"},
				{string.Empty, "Apz_SpeakerA_neg_4"},
				{string.Empty, "Apz_SpeakerB_neg_1"},
				{string.Empty, "Apz_SpeakerB_neg_2"},
				{string.Empty, "Apz_SpeakerB_neg_3"},
				{string.Empty, "Apz_SpeakerB_neg_4"},
				{string.Empty, "Apz_SpeakerB_neg_5"},
				{string.Empty, "Apz_SpeakerC_neg_1"},
				{string.Empty, "Apz_SpeakerC_neg_2"},
				{string.Empty, "Apz_SpeakerC_neg_3"},
				{string.Empty, "Apz_SpeakerC_neg_4"},
				{string.Empty, "V1_De nuetzigi Sauchog_Stimme1"},
				{string.Empty, "V1_De tuet meeni_Stimme1"},
				{string.Empty, "V1_du hescht meeni_Stimme2"},
				{string.Empty, "V1_goot zue wie_Stimme1"},
				{string.Empty, "V1_Himmelsteene Hagel_Stimme1"},
				{string.Empty, "V1_Me mos e sach_Stimme1"},
				{string.Empty, "V1_Moende chas nome_Stimme2"},
				{string.Empty, "V1_Sackeremoscht_Stimme2"},
				{string.Empty, "V1_Vetaasered Ooflood_Stimme1"}
			};
			CreateAudioClipCollection("comments_bad", "Sprueche/Negativ/AR", AudioType.Voices, GameMode.AR, clips11);

			// ZH - bad
			string[,] clips11zh = new string[28, 2]
			{
				{string.Empty, "ZH_SpeakerD_neg_1"},
				{string.Empty, "ZH_SpeakerD_neg_2"},
				{string.Empty, "ZH_SpeakerD_neg_3"},
				{string.Empty, "ZH_SpeakerD_neg_4"},
				{string.Empty, "ZH_SpeakerD_neg_5"},
				{string.Empty, "ZH_SpeakerD_neg_6"},
				{string.Empty, "ZH_SpeakerD_neg_7"},
				{string.Empty, "ZH_SpeakerD_neg_8"},
				{string.Empty, "ZH_SpeakerD_neg_9"},
				{string.Empty, "ZH_SpeakerD_neg_10"},
				{string.Empty, "ZH_SpeakerE_neg_01"},
				{string.Empty, "ZH_SpeakerE_neg_02"},
				{string.Empty, "ZH_SpeakerE_neg_03"},
				{string.Empty, "ZH_SpeakerE_neg_08"},
				{string.Empty, "ZH_SpeakerE_neg_09"},
				{string.Empty, "ZH_SpeakerE_neg_10"},
				{string.Empty, "ZH_SpeakerE_neg_11"},
				{string.Empty, "ZH_SpeakerE_neg_12"},
				{string.Empty, "ZH_SpeakerE_neg_13"},
				{string.Empty, "ZH_SpeakerF_neg_1"},
				{string.Empty, "ZH_SpeakerF_neg_2"},
				{string.Empty, "ZH_SpeakerF_neg_3"},
				{string.Empty, "ZH_SpeakerF_neg_4"},
				{string.Empty, "ZH_SpeakerF_neg_5"},
				{string.Empty, "ZH_SpeakerF_neg_6"},
				{string.Empty, "ZH_SpeakerF_neg_7"},
				{string.Empty, "ZH_SpeakerF_neg_8"},
				{string.Empty, "ZH_SpeakerF_neg_9"}
			};
			CreateAudioClipCollection("comments_bad", "Sprueche/Negativ/ZH", AudioType.Voices, GameMode.ZH, clips11zh);

			// AR - fail
			string[,] clips12 = new string[25, 2]
			{
				{string.Empty, "Apz_SpeakerA_fail_1"},
				{string.Empty, "Apz_SpeakerA_fail_2"},
				{string.Empty, "Apz_SpeakerA_fail_3"},
				{string.Empty, "Apz_SpeakerA_fail_4"},
				{string.Empty, "Apz_SpeakerA_fail_5"},
				{string.Empty, "Apz_SpeakerB_fail_1"},
				{string.Empty, "Apz_SpeakerB_fail_2"},
				{string.Empty, "Apz_SpeakerB_fail_3"},
				{string.Empty, "Apz_SpeakerB_fail_4"},
				{string.Empty, "Apz_SpeakerB_fail_5"},
				{string.Empty, "Apz_SpeakerB_fail_6"},
				{string.Empty, "Apz_SpeakerC_fail_1"},
				{string.Empty, "Apz_SpeakerC_fail_2"},
				{string.Empty, "Apz_SpeakerC_fail_3"},
				{string.Empty, "Apz_SpeakerC_fail_4"},
				{string.Empty, "V1_aepfuch"},
				{string.Empty, "V1_Grummler1"},
				{string.Empty, "V1_Grummler2"},
				{string.Empty, "V1_Grummler5"},
				{string.Empty, "V1_heiheiei"},
				{string.Empty, "V1_himmel"},
				{string.Empty, "V1_himmelnomal"},
				{string.Empty, "V1_hououou"},
				{string.Empty, "V1_ou nei"},
				{string.Empty, "V1_seb ona"}
			};
			CreateAudioClipCollection("comments_fail", "Sprueche/Fail/AR", AudioType.Voices, GameMode.AR, clips12);

			// ZH - fail
			string[,] clips12zh = new string[32, 2]
			{
				{string.Empty, "ZH_SpeakerD_fail_1"},
				{string.Empty, "ZH_SpeakerD_fail_2"},
				{string.Empty, "ZH_SpeakerD_fail_3"},
				{string.Empty, "ZH_SpeakerD_fail_4"},
				{string.Empty, "ZH_SpeakerD_fail_5"},
				{string.Empty, "ZH_SpeakerD_fail_6"},
				{string.Empty, "ZH_SpeakerD_fail_7"},
				{string.Empty, "ZH_SpeakerD_fail_8"},
				{string.Empty, "ZH_SpeakerD_fail_9"},
				{string.Empty, "ZH_SpeakerD_fail_10"},
				{string.Empty, "ZH_SpeakerE_fail_01"},
				{string.Empty, "ZH_SpeakerE_fail_02"},
				{string.Empty, "ZH_SpeakerE_fail_03"},
				{string.Empty, "ZH_SpeakerE_fail_04"},
				{string.Empty, "ZH_SpeakerE_fail_05"},
				{string.Empty, "ZH_SpeakerE_fail_06"},
				{string.Empty, "ZH_SpeakerE_fail_07"},
				{string.Empty, "ZH_SpeakerE_fail_08"},
				{string.Empty, "ZH_SpeakerE_fail_09"},
				{string.Empty, "ZH_SpeakerE_fail_10"},
				{string.Empty, "ZH_SpeakerE_fail_11"},
				{string.Empty, "ZH_SpeakerE_fail_12"},
				{string.Empty, "ZH_SpeakerE_fail_13"},
				{string.Empty, "ZH_SpeakerF_fail_1"},
				{string.Empty, "ZH_SpeakerF_fail_2"},
				{string.Empty, "ZH_SpeakerF_fail_3"},
				{string.Empty, "ZH_SpeakerF_fail_5"},
				{string.Empty, "ZH_SpeakerF_fail_6"},
				{string.Empty, "ZH_SpeakerF_fail_7"},
				{string.Empty, "ZH_SpeakerF_fail_8"},
				{string.Empty, "ZH_SpeakerF_fail_9"},
				{string.Empty, "ZH_SpeakerF_fail_10"}
			};
			CreateAudioClipCollection("comments_fail", "Sprueche/Fail/ZH", AudioType.Voices, GameMode.ZH, clips12zh);
		}
	}
	
	private void HandleEventSetGameState(GameState pstate)
	{
		// Entering splash restores full ambient volume. The discussion cycle is started only while
		// firstDiscussion is true; the coroutine clears that flag before its first wait, so a
		// repeated splash event does not start a second timer.
		if(pstate == GameState.Splash)
		{
			if(ambientAudio)
				ambientAudio.SetVolume(GetVolume(AudioType.Ambient), true);

			if(firstDiscussion)
			{
				StartCoroutine("DiscussionAudioTimer");
			}
		}
		else
		{
			// In any other state, ambience drops to a quarter (0.8 / 4 = 0.2) if GameSettings
			// allows it in game. Otherwise it fades out and the reference is dropped, so Update
			// creates a fresh loop on returning to splash.
			if(GameSettings.Instance.playAmbientIngme)
			{
				if(ambientAudio)
					ambientAudio.SetVolume(GetVolume(AudioType.Ambient) / 4, true);
			}
			else
			{
				if(ambientAudio)
				{
					ambientAudio.FadeOut();
					ambientAudio = null;
				}
			}

			// Discussions stop in every non-splash state, and resetting firstDiscussion gives the
			// next splash the 14-second first delay.
			StopCoroutine("DiscussionAudioTimer");
			if(discussionAudio) discussionAudio.FadeOut();
			discussionAudio = null;
			firstDiscussion = true;
		}
	}
	
	IEnumerator DiscussionAudioTimer()
	{
		// Both bounds are ints, so the integer overload is used and the delay is a whole number
		// from 30 to 59 seconds.
		float delay = Random.Range(30, 60); // random delay between discussions

		if(firstDiscussion)
		{
			firstDiscussion = false;
			// The first run of a cycle waits 14 seconds instead. The flag is cleared here, before
			// the first yield, and HandleEventSetGameState checks it.
			delay = 14;
		}

		if(Debug.isDebugBuild) Debug.Log(this.name + " : Next discussion in " + delay + " seconds");

		yield return new WaitForSeconds(delay);

		// AR picks a random discussion that differs from the previous pick. ZH plays aliases 0, 1
		// and 2 in turn, wrapping to 0 after 2. A missing clip leaves discussionAudio null.
		if(gameController.GameMode == GameMode.AR)
		{
			discussionAudio = PlayRandomAudioClip("discussions_ar", false, 0, true, true);
		}

		if(gameController.GameMode == GameMode.ZH)
		{
			discussionAudio = PlayAudioClip("discussions_zh", discussionZHIndex.ToString(), true, false, 0, true, true);

			if(discussionZHIndex < 2)
				discussionZHIndex ++;
			else
				discussionZHIndex = 0;
		}
		
		// The wait after a discussion starts is a fixed 60 seconds, regardless of clip length, so
		// after the first one, discussions start 60 + 30 to 59, that is 90 to 119 seconds apart.
		float nextDiscussionTime = 60f;

		if(Debug.isDebugBuild) Debug.Log(this.name + " : Discussion duration : " + nextDiscussionTime);

		yield return new WaitForSeconds(nextDiscussionTime);

		// Restarting by string name keeps the chain stoppable through StopCoroutine with the same
		// name.
		StartCoroutine("DiscussionAudioTimer");
	}

	void Update ()
	{
		// In the editor, the public mute flag drives the listener every frame; it is switched only
		// when the two disagree.
		if(Application.isEditor)
		{
			if(mute && audioListener.enabled)
				audioListener.enabled = false;
			else if(!mute && !audioListener.enabled)
				audioListener.enabled = true;
		}

		// The ambience and mode-change checks run only on splash frames.
		if(gameController.State == GameState.Splash)
		{
			bool gameModeHasChanged = false;
			if(gameController.GameMode != gameModeLast)
			{
				gameModeLast = gameController.GameMode;

				gameModeHasChanged = true;
			}

			if(ambientAudio == null)
			{
				// The collection name comes from the mode, so GameMode.ZH gives ambient_zh. If no
				// collection or clip matches, PlayAudioClip returns null and this is tried again
				// on the next frame.
				ambientAudio = PlayAudioClip("ambient_" + gameController.GameMode.ToString().ToLower(), "ambient", true, true, 0, true, true);
			}
			else if(gameModeHasChanged)
			{
				ambientAudio.FadeOut();

				ambientAudio = PlayAudioClip("ambient_" + gameController.GameMode.ToString().ToLower(), "ambient", true, true, 0, true, true);
			}

			// A mode switch also cancels the current discussion and restarts the cycle with the
			// 14-second first delay, so discussions come from the new mode's collection.
			if(gameModeHasChanged)
			{
				if(discussionAudio) discussionAudio.FadeOut();
				discussionAudio = null;
				firstDiscussion = true;

				StopCoroutine("DiscussionAudioTimer");
				StartCoroutine("DiscussionAudioTimer");
			}
		}
	}

	#endregion


	#region collections
	/***************************************************
	 * 	COLLECTIONS
	 */

	private AudioClipCollection CreateAudioClipCollection(string pname, string pfolder, AudioType ptype, string[,] pclips)
	{
		// Overload for collections shared by all modes.
		return CreateAudioClipCollection(pname, pfolder, ptype, GameMode.Undefined, pclips);
	}

	private AudioClipCollection CreateAudioClipCollection(string pname, string pfolder, AudioType ptype, GameMode pgameMode, string[,] pclips)
	{
		// The object name carries both name and mode, for example "Audio clip collection (bells /
		// ZH)", so same-named collections can be told apart in the hierarchy.
		GameObject collectionObject = GameController.Instance.CreateEmpty("Audio clip collection (" + pname + " / " + pgameMode + ")", collectionsContainerObject.transform);


		AudioClipCollection collection = collectionObject.AddComponent(typeof(AudioClipCollection)) as AudioClipCollection;

		collection.Name = pname;
		collection.Type = ptype;
		collection.GameMode = pgameMode;
		collection.Folder = pfolder;

		// check for empty aliases
		for(int i = 0; i < pclips.Length/2; i++)
		{
			// A row with an empty alias gets its row index as alias, so row 2 becomes "2". The
			// passed array is changed in place and then stored as is.
			if(pclips[i, 0] == string.Empty)
				pclips[i, 0] = i.ToString();
		}

		collection.clips = pclips;

		// There is no duplicate check: a name may be added once per mode, and lookups return the
		// first match.
		collections.Add(collection);

		return collection;
	}

	private AudioClipCollection GetAudioClipCollection(string pname, GameMode pgameMode)
	{
		// Returns the first collection with this name whose mode is Undefined or equals
		// GameController.Instance's current mode, or null when none fits.
		foreach(AudioClipCollection currentCollection in collections)
		{
			if(currentCollection.Name == pname)
			{
				if(currentCollection.GameMode == GameMode.Undefined || currentCollection.GameMode == GameController.Instance.GameMode)
					return currentCollection;
			}
		}
		
		return null;
	}

	private AudioClipCollection GetAudioClipCollection(string pname)
	{
		return GetAudioClipCollection(pname, gameController.GameMode);
	}

	#endregion


	#region play audio
	/*******************************************************
	 * 	PLAY AUDIO
	 */

	//	PlayAudioClip sets autoDestruct to TRUE
	//		-> see PlayAudioClip(pcollectionName, pclipAlias, pautoStart, ploop, pdelay, pignoreEvents, pautoDestruct)

	public AudioSourceX PlayAudioClip(string pcollectionName, string pclipAlias)
	{
		// Defaults: start at once, no loop, no delay, ignore events and destroy automatically.
		return PlayAudioClip(pcollectionName, pclipAlias, true, false, 0, true);
	}

	public AudioSourceX PlayAudioClip(string pcollectionName, string pclipAlias, bool pautoStart, bool ploop, float pdelay, bool pignoreEvents)
	{
		return PlayAudioClip(pcollectionName, pclipAlias, pautoStart, ploop, pdelay, pignoreEvents, true);
	}

	public AudioSourceX PlayAudioClip(string pcollectionName, string pclipAlias, bool pautoStart, bool ploop, float pdelay, bool pignoreEvents, bool pautoDestruct)
	{
		if(Debug.isDebugBuild) Debug.Log("Play audio clip [" + pclipAlias + "] from collection [" + pcollectionName + "]");

		// Resolves the name for the current game mode, so the same call plays different files in
		// AR and ZH.
		AudioClipCollection collection = GetAudioClipCollection(pcollectionName);

		if(collection == null)
		{
			if(Debug.isDebugBuild) Debug.LogWarning("No collection with name [" + pcollectionName + "] found");
			return null;
		}

		// For example, ambient_ar with alias ambient gives Audio/Ambient/ambient_ar. An unknown
		// alias makes GetClipName return an empty string, so the path ends at the folder.
		string path = baseFolder + "/" + collection.folder + "/" + collection.GetClipName(pclipAlias);

		if(Debug.isDebugBuild) Debug.Log("Get audio clip from [" + path + "]");

		// Resources.Load returns null when nothing exists at the path, and the as cast also gives
		// null for a non-AudioClip asset.
		AudioClip clip = Resources.Load(path) as AudioClip;

		if(clip == null)
		{
			if(Debug.isDebugBuild) Debug.LogWarning("No clip with alias [" + pclipAlias + "] found");
			return null;
		}

		// Each call makes a new child GameObject with its own AudioSourceX. This controller keeps
		// no list of them; callers hold the returned reference.
		GameObject currentAudioContainer = GameController.Instance.CreateEmpty("Audio Source X (" + clip.name + ")", transform);
		AudioSourceX audioSourceX = currentAudioContainer.AddComponent(typeof(AudioSourceX)) as AudioSourceX;
		audioSourceX.AudioClipCollection = collection;
		audioSourceX.IgnoreEvents = pignoreEvents;
		audioSourceX.PlayOnAwake = pautoStart;
		audioSourceX.Loop = ploop;
		audioSourceX.Delay = pdelay;
		audioSourceX.AutoDestroy = pautoDestruct;
		audioSourceX.Clip = clip;

		// Only auto-start sources are played here; prepared ones wait for the caller to start
		// them.
		if(audioSourceX.PlayOnAwake)
			audioSourceX.Play();

		return audioSourceX;
	}

	public AudioSourceX PlayRandomAudioClip(string pcollectionName)
	{
		return PlayRandomAudioClip(pcollectionName, false, 0, true, true);
	}

	public AudioSourceX PlayRandomAudioClip(string pcollectionName, bool ploop, float pdelay, bool pignoreEvents, bool pautoDestruct)
	{
		// The alias is looked up first for the current mode. When no collection matches,
		// no_clip_alias is passed on, PlayAudioClip's own lookup then fails, and the call returns
		// null.
		return PlayAudioClip(pcollectionName, GetRandomClipAlias(pcollectionName), true, ploop, pdelay, pignoreEvents, pautoDestruct);
	}

	private string GetRandomClipAlias(string pcollection)
	{
		AudioClipCollection collection = GetAudioClipCollection(pcollection);

		if(collection)
		{
			return collection.GetRandomClipAlias();
		}
		else
		{
			return "no_clip_alias";
		}
	}


	public AudioSourceX PrepareAudioClip(string pcollectionName, string pclipAlias)
	{
		// The Prepare overloads never auto-start. These three short forms also turn
		// auto-destruction off, unlike PrepareRandomAudioClip's default form.
		return PlayAudioClip(pcollectionName, pclipAlias, false, false, 0, true, false);
	}

	public AudioSourceX PrepareAudioClip(string pcollectionName, string pclipAlias, bool ploop)
	{
		return PlayAudioClip(pcollectionName, pclipAlias, false, ploop, 0, true, false);
	}

	public AudioSourceX PrepareAudioClip(string pcollectionName, string pclipAlias, bool ploop, float pdelay)
	{
		return PlayAudioClip(pcollectionName, pclipAlias, false, ploop, pdelay, true, false);
	}

	public AudioSourceX PrepareAudioClip(string pcollectionName, string pclipAlias, bool ploop, float pdelay, bool pignoreEvents, bool pautoDestroy)
	{
		return PlayAudioClip(pcollectionName, pclipAlias, false, ploop, pdelay, pignoreEvents, pautoDestroy);
	}


	public AudioSourceX PrepareRandomAudioClip(string pcollectionName)
	{
		return PrepareRandomAudioClip(pcollectionName, false, 0, true, true);
	}

	public AudioSourceX PrepareRandomAudioClip(string pcollectionName, bool ploop, float pdelay, bool pignoreEvents, bool pautoDestruct)
	{
		AudioClipCollection collection = GetAudioClipCollection(pcollectionName);
		// Asks the collection directly for a random alias instead of going through
		// GetRandomClipAlias, then creates the source without starting it.
		string clipAlias = collection.GetRandomClipAlias();

		return PlayAudioClip(pcollectionName, clipAlias, false, ploop, pdelay, pignoreEvents, pautoDestruct);
	}

	#endregion
}
