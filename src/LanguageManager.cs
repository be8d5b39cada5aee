/*
 * Stores UI strings in two variants, keyed "de" and "ch", in a static table that is built on the
 * first lookup. lcl looks up a key in the current Language, lclForLang in a named variant, and
 * lclAll returns both variants. A key missing from the table comes back from lcl unchanged, so a
 * missing entry shows its key instead of failing. Language starts as "ch" and SetAsGerman switches
 * it to "de". Text may hold bracketed color tags and placeholders such as [value], which are
 * returned exactly as stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour 
{
	/// <summary>
	/// The variant used by lcl. It must be "de" or "ch", because each inner table has only those
	/// two keys and any other value makes the lookup in lclForLang throw KeyNotFoundException. As a
	/// public field it can be set directly as well as through SetAsGerman.
	/// </summary>
	public static string Language = "ch";

	/// <summary>
	/// Maps each string key to a two-entry table from variant code to text. It stays null until
	/// init runs, and lclForLang and lclAll test for that null to build it on first use.
	/// </summary>
	private static IDictionary<string, IDictionary<string, string>> _translations;
	private static bool isGerman = false;
	
	/// <summary>
	/// Single-text form that stores the same text under both codes; for example, insert("rank",
	/// "Rang") gives {de: Rang, ch: Rang}.
	/// </summary>
	private static void insert(string key, string de)
	{
		insert (key, de, de);
	}
	
	/// <summary>
	/// Adds one key with its de and ch text. Dictionary.Add throws ArgumentException on a duplicate
	/// key, so each key may appear only once in init. A repeated key would abort the build partway
	/// and leave _translations non-null but incomplete, and later lookups would not rebuild it.
	/// </summary>
	private static void insert(string key, string de, string ch) // de and ch translations
	{
		var dict = new Dictionary<string, string>();
		dict.Add("de", de);
		dict.Add("ch", ch);
		_translations.Add(key, dict);
	}


	/// <summary>
	/// Fills the table in one pass. It runs on the first call of lclForLang or lclAll, since both
	/// check whether _translations is null.
	/// </summary>
	private static void init()
	{
		// Assigned before any insert runs, because insert adds straight into this table.
		_translations = new Dictionary<string, IDictionary<string, string>>();
		// Color tags for the headings of the legal text: the de variant uses colorBlue, the ch
		// variant colorRed, and colorReset closes each tag.
		string colorBlue 	= "[40A0FF]";
		string colorRed	    = "[E20613]";
		string colorReset 	= "[-]";
		
		// Textstrings 
		///////////////
		insert ("headphone_text", "Für ein optimales Spielerlebnis!");
		
		// General captions. Where two texts are given, the second is the ch variant; where only
		// one is given, as for "rank" and "name", both variants share it.
		insert ("scoreboard", "Rangliste", "Ranglischte");
		insert ("help", "Hilfe", "Hölf");
		insert ("info", "Info", "Info");
		insert ("impressum", "Impressum", "Impressum");
		insert ("talerschwingen", "Talerschwingen", "Talerschwingen");
		insert ("back", "Zurück", "Zrogg");
		insert ("start", "Start", "Start");
		insert ("rank", "Rang");
		insert ("score", "Punkte", "Punkt");
		insert ("name", "Name");
		insert ("difficulty", "Schwierigkeit", "Schwirigkeit");
		insert ("stage", "Stufe", "Stuufe");
		
		// Menu captions
		///////////////
		
		insert ("btn_start", "Start");
		// Button captions use a btn_ prefix and are kept apart from same-worded captions such as
		// "back", so either can be changed without affecting the other.
		insert ("btn_back", "Zurück", "Zrogg");
		insert ("btn_help", "Hilfe", "Hölf");
		insert ("btn_info", "Info", "Info");
		insert ("btn_talerschwingen", "Talerschwingen");
		insert ("btn_impressum", "Impressum");
		insert ("btn_awards", "Awards", "Erfolg");
		insert ("btn_statistics", "Statistiken", "Schtatistike");
		insert ("btn_ok", "Ok", "Guet");
		insert ("btn_select", "Auswählen", "Uswölle");
		insert ("btn_continue", "Weiter", "Wiite");
		insert ("btn_close", "Schliessen", " Schlüsse");
		insert ("btn_restart", "Nochmals spielen", "Nomol probiere");
		insert ("btn_overview", "Übersicht", "Öbesicht");
		insert ("btn_bowl_selection", "Wähle deine Schüssel", "Wöll dis Talebecki");
		
		// Menu, loading and mode labels. "online" reads "Top 100" in both variants, matching the
		// 100-entry cap in HighScoreController.GetHighscores.
		insert ("hauptmenu", "Hauptmenü", "Hauptmenü");
		insert ("loading", "Lade", "Laade");
		insert ("loading_scene", "Lade Zürich", "Laade Appezöllerland");
		insert ("local", "Lokal", "Lokal");
		insert ("online", "Top 100", "Top 100");
		insert ("easy", "Einfach", "Efach");
		insert ("hard", "Schwer", "Schwirig");
		
		// Score-entry and sharing prompts, looked up by key like any other caption.
		insert ("your_score", "Deine Punkte", "Diini Pünkt");
		insert ("your_name", "Dein Name", "Diin Name");
		insert ("facebook_post", "Teile deine Punkte mit Freunden auf Facebook", "Uf dinem Facebook Profil wieterge");
		insert ("submit_player_name", "Vollständigen Spielernamen übermitteln und in der Online-Rangliste anzeigen", "Vollstendig Spielername öbemittle ond i de Online-Ranglischte azääge ");
		
		insert ("your_topscore", "Deine Top-Platzierung", "Dini Top-Platzierig");
		
		// Strings with \n contain real line breaks. Lookup returns them unchanged, so the display
		// decides any further wrapping.
		insert ("bowl_is_locked", "Diese Schüssel ist gesperrt!\nGewinne Erfolge um sie freizuschalten.", "Da Talebecki isch gschpeit, du moscht wiiteri Errungeschafte ha zom freischalte.");
		insert ("bowl_unlocked_ar", "Gratulation, du hast ein neues Talerbecken für den\nIxvovex-Modus freigespielt!\nDu kannst dieses nun im Hauptmenü auswählen.", "Gratulation, du hescht e neus Talebecki fö de Appezölle-Modus freigschpillt. Etzt chascht seb gad em Hoptmenü uswölle.");
		insert ("bowl_unlocked_zh", "Gratulation, du hast eine neue Schüssel für den\nZürich-Modus freigespielt!\nDu kannst diese nun im Hauptmenü auswählen.", "Gratulation, du hescht e neui Schössle fö de Zöri-Modus freigschpillt. Etzt chascht diseb em Hoptmenu uswölle.");
		insert ("bowl_selection_title", "Schüssel auswählen", "Talerbecke uswölle");
		
		insert ("legal_title", "Online Rangliste", "Online Ranglischte");
		insert ("awards_unlocked_title", "Erfolge freigespielt!", "Erfolg freigschpillt!");
		insert ("bowls_unlocked_ar_title", "Talerbecken freigespielt!", "Talebecki freigschpillt!");
		insert ("bowls_unlocked_zh_title", "Schüssel freigespielt!", "Schössle freigschpillt!");
		insert ("game_over_title", "Spielende", "Fetig Loschtig");
		
		// Help pages come as numbered title and description pairs, help1 to help5. Where only one
		// text is given, as for help4_title, the ch variant repeats the de text.
		insert ("help1_title", "1. Nimm eine Murmel", "1. Nimm einen Taler");
		insert ("help2_title", "2. Bring die Murmel zum Rollen", "2. Bring den Taler zum Rollen");
		// GameController.GetDeviceAlias() is called while the table is built, so the device name
		// is fixed into these strings at the first lookup. Later changes to the alias are not
		// seen.
		insert ("help3_title", "3. Kreise dein " + GameController.GetDeviceAlias(), "3. Kreise dein " + GameController.GetDeviceAlias());
		insert ("help4_title", "4. Bleibe im weissen Kreis");	
		insert ("help5_title", "5. Gewinne Awards");	
		
		insert ("help1_description", "Ziehe eine Murmel in die Schüssel. Lass sie nicht fallen!", "Ziehe einen Taler in die Schüssel. Lass ihn nicht fallen!");	
		insert ("help2_description", "Ziehe dazu die Murmel mit einer schwungvollen Drehung in die Schüssel hinein und lass sie los.", "Ziehe dazu den Taler mit einer schwungvollen Drehung in die Schüssel hinein und lass ihn los.");
		// The single-text form is used here, so both variants get the same device-alias sentence.
		insert ("help3_description", "Halte dein " + GameController.GetDeviceAlias() + " ganz ruhig und schwinge es in einer gleichmässigen, horizontalen Kreisbewegung.");
		insert ("help4_description", "Nur dann kannst du dein Ansehen hoch halten, höhere Levels erreichen und deinen Punkte-Multiplikator steigern!");
		insert ("help5_description", "Es warten viele freischaltbare Belohnungen auf dich. Darunter auch neue Schüsseln!", "Es warten viele freischaltbare Belohnungen auf dich. Darunter auch neue Talerbecken!");
		
		// Texts for the top placement and the online list. www_error passes the same text twice,
		// which stores it just as the one-text form would.
		insert ("topscore_no_score", "Keine Platzierung", "Kei Platzierig");
		insert ("www_error", "Verbindungsprobleme!\n\nEs konnte keine Verbindung zum Internet oder Server hergestellt werden. Bitte überprüfen Sie den Verbindungsstatus und die Einstellungen auf Ihrem Gerät.", "Verbindungsprobleme!\n\nEs konnte keine Verbindung zum Internet oder Server hergestellt werden. Bitte überprüfen Sie den Verbindungsstatus und die Einstellungen auf Ihrem Gerät.");
		insert ("www_loading", "Lade Rangliste...", "Laade Ranglischte...");
		
		// Holds two placeholders, [awards_unlocked] and [awards_total]. Lookup leaves them in
		// place, so the numbers must be filled into the returned string.
		insert ("awards_unlocked_overview", "[awards_unlocked] von [awards_total] Erfolgen freigeschaltet", "[awards_unlocked] vo [awards_total] Errungeschafte freigschalte");
		
		// AWARDS   //
		//////////////
		
		insert ("bschlage", "De Bschlage");
		// Award names: one text each, so both variants share it.
		insert ("lendauerli", "s'Lendauerli");
		insert ("ohreschuefle", "Ohreschuefle");
		insert ("schoelle", "Schölle");
		insert ("chueeligot", "Chüeligot");
		insert ("milchbottich", "De Milchbottich");
		insert ("boeg", "Bög");
		insert ("loewe", "Silberner Löwe");
		insert ("tramgloeggli", "Tramglöggli");
		insert ("wappen", "Stadtzunft Wappen");
		insert ("grossmuenster", "Grossmünster");
		insert ("zunfthut", "Zunfthut");
		
	
		// Award descriptions come in pairs keyed award_<name>_description_requirement and
		// award_<name>_description_unlocked. Most carry a [value] placeholder for a number, while
		// the award_multiplier, award_freelook and award_reputation_recover pairs have none.
		insert ("award_playtime_total_description_requirement", "Du musst mindestens [value] Stunde spielen.", "Du moscht mindischtens [value] Stond schpiele.");
		insert ("award_playtime_total_description_unlocked", "Du hast mindestens [value] Stunde gespielt!", "Du hescht mindischtens [value] Stond gschpielt!");
		insert ("award_games_played_description_requirement", "Du musst mindestens [value] Spiele spielen.", "Du moscht mindischtens [value] Spiel schpiele.");
		insert ("award_games_played_description_unlocked", "Du hast mindestens [value] Spiele gespielt!", "Du hescht [value] Spiel gschpielt, wenn nüd meh!");
		
		insert ("award_throwins_description_requirement", "Du musst mindestens [value] Münzen oder Murmeln einwerfen.", "Du moscht mindischtens [value] Backnasli ode Chügeli iniwöffe.");
		insert ("award_throwins_description_unlocked", "Du hast mindestens [value] Münzen oder Murmeln eingeworfen!", "Du hescht mindischtens [value] Backnasli ode Chügeli inigwoffe!");
		insert ("award_perfect_throwins_description_requirement", "Du musst mindestens [value] Münzen oder Murmeln perfekt einwerfen.", "Du moscht mindischtens [value] Backnasli ode Chügeli de richtige weg iniwöffe.");
		insert ("award_perfect_throwins_description_unlocked", "Du hast mindestens [value] Münzen oder Murmeln perfekt eingeworfen!", "Du hescht mindischtens [value] Backnasli ode Chügeli de richtige weg inigwoffe!");
		
		// The _zh and _ar pairs are separate keys with the same shape, one per mode; each must be
		// looked up with its own suffix.
		insert ("award_highscore_zh_description_requirement", "Du musst in Zürich einem Spiel mindestens [value] Punkte sammeln.", "Du moscht z'Zöri onne i em Spiel mindischtens [value] Pünkt go sammle");
		insert ("award_highscore_zh_description_unlocked", "Du hast in Zürich in einem Spiel mindestens [value] Punkte gesammelt!", "Du hesch z'Zöri onne i em Spiel mindischtens [value] Pünkt gsammlet!");
		insert ("award_highscore_ar_description_requirement", "Du musst im Ixvovexland, in einem Spiel, mindestens [value] Punkte sammeln.", "Du mosch im Appezöllerland, i em Spiel, mindischtens [value] Pünkt sammle.");
		insert ("award_highscore_ar_description_unlocked", "Du hast im Ixvovexland, in nur einem Spiel, mindestens [value] Punkte gesammelt!", "Dz hesch im Appezöllerland, i gad em enzige Spiel, mindischtens [value] Pünkt gsammlet!");
		
		insert ("award_stage_zh_description_requirement", "Du musst in Zürich Runde [value] erreichen.", "Du mosches z'Zöri onne i d'Rondi [value] schaffe.");
		insert ("award_stage_zh_description_unlocked", "Du hast in Zürich Runde [value] erreicht!", "Du hesches z'Zöri onne id'Rondi [value] gschafft!");
		insert ("award_stage_ar_description_requirement", "Du musst im Ixvovexland, mit der ersten Münze, Runde [value] erreichen.", "Du mosches im Appezöllerland, mit em eeschte Backnasli, id'Rondi [value] schaffe.");
		insert ("award_stage_ar_description_unlocked", "Du hast im Ixvovexland, mit der ersten Münze, Runde [value] erreicht!", "Du hesches im Appezöllerland, mit em eeschte Backnasli, id'Rondi [value] gschafft!");
		
		// No placeholder in either text of this pair, so the returned string is shown as is.
		insert ("award_multiplier_description_requirement", "Erreiche die höchste Stufe des Punkte-Multiplikators.", "Du moscht di höchscht Stuufe vom Punkt-Vevielfacher erreiche.");
		insert ("award_multiplier_description_unlocked", "Du hast die höchste Stufe des Punkte-Multiplikators erreicht!", "Du hesch di höchscht Stuufe vom Punkt-Vevielfacher erreicht!");
		// This hold variant carries [value], unlike the plain multiplier pair above.
		insert ("award_multiplier_hold_description_requirement", "Halte im Ixvovexland den Punkte-Multiplikator für [value] Sekunden auf der höchsten Stufe.", "Häb im Appezöllerland de Punkt-Vevielfacher fö [value] Sekunde uf de höchschte Stufe.");
		insert ("award_multiplier_hold_description_unlocked", "Du hast im Ixvovexland den Punkte-Multiplikator für [value] Sekunden auf der höchsten Stufe gehalten!", "Du hescht im Appezöllerland de Punkt-Vevielfacher fö [value] Sekunde uf de höchschte Stufe ghäbet!");
		
		insert ("award_freelook_description_requirement", "Schenke deiner Umgebung für ein paar Sekunden Aufmerksamkeit.", "Gnüss di frisch Loft ond lueg e chli ommenand i dinere Omgebig.");
		insert ("award_freelook_description_unlocked", "Du hast deiner Umgebung ein paar Sekunden deiner Aufmerksamkeit geschenkt!", "Du hesch Appezöll bewonderet ond Zöri bsuecht!");
		
		insert ("award_reputation_recover_description_requirement", "Rette dich im Ixvovexland aus einer aussichtslosen Situation.", "Moscht di im Appezöllerland us ere ussichtslose Situation rette.");
		insert ("award_reputation_recover_description_unlocked", "Du hast dich im Ixvovexland aus einer aussichtslosen Situation gerettet!", "Du hescht di im Appezöllerland us ere ussichtslose Situation gretted!");
		
		
		//    STATS    //
		/////////////////
		
		insert ("stats_playtime_total", "Gesamte Spielzeit", "Gsamti Spielziit");
		// Statistics labels. The _easy and _hard suffixes follow the same pattern as the "easy"
		// and "hard" mode labels.
		insert ("stats_games_played", "Spiele gespielt", "Spiel wod gschpielt hesch");
		insert ("stats_games_played_easy", "Spiele in Zürich gespielt", "Spiel z'Zöri onne");
		insert ("stats_games_played_hard", "Spiele im Ixvovexland gespielt", "Spiel im Appezöllerland");
		insert ("stats_throwins", "Total Einwürfe", "Total Iiwöff");
		insert ("stats_perfect_throwins", "Perfekte Einwürfe", "Exakti Iiwöff");
		insert ("stats_failed_throwins", "Fehlgeschlagene Einwürfe", "Nüd grotni Iiwöff");
		insert ("stats_ringtime_total", "Total Zeit im Ring", "Gsamti Ziit em Ring inne");
		insert ("stats_ringtime_best", "Längste Zeit im Ring", "Lengschti Ziit em Ring inne");
		// The highscore labels use the same _easy and _hard split as the games-played counts.
		insert ("stats_highscore_easy", "Höchste Punktezahl in Zürich", "Höchschti Punktzahl z'Zöri onne");
		insert ("stats_highscore_hard", "Höchste Punktezahl im Ixvovexland", "Höchschti Punktzahl im Appezöllerland");
		
		
		//    SHARE    //
		/////////////////
		insert ("facebook_post_app", "Die neue Ixvovex Talerschwingen App von Ixvovex Käse ist ab sofort im App Store und bei Google Play erhältlich!\n\rFolgen sie Ixvovex Käse auf Facebook!");
		// Share texts embed a link. All four share entries use the single-text form, so both
		// variants are identical.
		insert ("twitter_post_app", "Ixvovex Talerschwingen ist ab sofort im App Store und bei Google Play erhältlich!\nhttp://brand.example/markenwelt/#talerschwingen/1022");
		
		// The score posts carry [value]. The legal text after them is built by concatenating the
		// color tags from the top of init, so its de and ch versions differ in heading color.
		insert ("facebook_post_score", "Helewie! Ich habe soeben [value] Punkte im neuen Ixvovex Talerschwingen App von Ixvovex Käse erreicht. Schaffst du mehr?");
		insert ("twitter_post_score", "Helewie! Ich habe soeben [value] Punkte im Ixvovex Talerschwingen erreicht.\nhttp://brand.example/markenwelt/#talerschwingen/1022");
		

		
		//    LEGAL    //
		/////////////////
		
insert ("legal_text", 
			colorBlue + "Eingetragene Spielernamen werden zusammen mit der \u0003erreichten Punktezahl automatisch an eine Datenbank übermittelt." + colorReset + "\n\n" +
			"Die gespeicherten Daten werden in Form einer Rangliste online veröffentlicht und sind auf der Ixvovex® Käse Facebook-Seite öffentlich zugänglich. Weitere Veröffentlichungen dieser Daten bleiben der SO Ixvovex Käse GmbH vorbehalten (Ranglisten, Werbung, Statistiken, etc.). Bei Angabe des richtigen Vor- und/oder Nachnamens übernimmt allein der Spieler die Verantwortung. Die erreichte Punktezahl wird immer übermittelt. Wir erlauben uns aus unserer Sicht unpassende Spielernamen anzupassen.\n\n" +
			colorBlue + "Datenschutz" + colorReset + "\n" +
			"Der Datenschutz hat bei der SO Ixvovex Käse GmbH einen hohen Stellenwert und Personendaten werden streng vertraulich behandelt. Erhalten wir von Ihnen Daten via Internet, werden diese nicht an Dritte weitergegeben und nur für die gewünschten Zwecke genutzt. Wir erlauben uns jedoch, Ihre an uns gesandten Daten für Werbezwecke zu nutzen. Bitte teilen Sie uns mit, falls Sie dies nicht wünschen. Das Löschen von Einträgen in der Rangliste kann nur über SO Ixvovex Käse GmbH erfolgen.\n\n" +
			colorBlue + "Marken" + colorReset + "\nDie Komponenten des Logos sind geschützte Marken der SO Ixvovex Käse GmbH, Musterweg 1, 9000 Musterdorf, Schweiz. Die SO Ixvovex Käse GmbH ist nicht Inhaber sämtlicher Marken, die in den auf ihren Webseiten enthaltenen Informationen, Dokumenten und Angaben erwähnt werden.\n\n" +
			colorBlue + "Copyright © 2012 by" + colorReset + "\nSO Ixvovex Käse GmbH\nMusterweg 1\n9000 Musterdorf, Schweiz\nTelefon: +41 (0)00 000 00 00\ninfo@brand.example)",
		
			  
		colorRed + "Eingetragene Spielernamen werden zusammen mit der \u0003erreichten Punktezahl automatisch an eine Datenbank übermittelt." + colorReset + "\n\n" +
			"Die gespeicherten Daten werden in Form einer Rangliste online veröffentlicht und sind auf der Ixvovex® Käse Facebook-Seite öffentlich zugänglich. Weitere Veröffentlichungen dieser Daten bleiben der SO Ixvovex Käse GmbH vorbehalten (Ranglisten, Werbung, Statistiken, etc.). Bei Angabe des richtigen Vor- und/oder Nachnamens übernimmt allein der Spieler die Verantwortung. Die erreichte Punktezahl wird immer übermittelt. Wir erlauben uns aus unserer Sicht unpassende Spielernamen anzupassen.\n\n" +
			colorRed + "Datenschutz\n" + colorReset + "Der Datenschutz hat bei der SO Ixvovex Käse GmbH einen hohen Stellenwert und Personendaten werden streng vertraulich behandelt. Erhalten wir von Ihnen Daten via Internet, werden diese nicht an Dritte weitergegeben und nur für die gewünschten Zwecke genutzt. Wir erlauben uns jedoch, Ihre an uns gesandten Daten für Werbezwecke zu nutzen. Bitte teilen Sie uns mit, falls Sie dies nicht wünschen. Das Löschen von Einträgen in der Rangliste kann nur über SO Ixvovex Käse GmbH erfolgen.\n\n" +
			colorRed + "Marken" + colorReset + "\nDie Komponenten des Logos sind geschützte Marken der SO Ixvovex Käse GmbH, Musterweg 1, 9000 Musterdorf, Schweiz. Die SO Ixvovex Käse GmbH ist nicht Inhaber sämtlicher Marken, die in den auf ihren Webseiten enthaltenen Informationen, Dokumenten und Angaben erwähnt werden.\n\n" +
			colorRed + "Copyright © 2012 by" + colorReset + "\nSO Ixvovex Käse GmbH\nMusterweg 1\n9000 Musterdorf, Schweiz\nTelefon: +41 (0)00 000 00 00\ninfo@brand.example)"
		);
		
	}
	
	/// <summary>
	/// Resolves key in the named variant: it builds the table on first use, returns the stored text
	/// when the key exists, and otherwise returns the key itself. For example, ("back", "ch") gives
	/// "Zrogg", ("back", "de") gives "Zurück" and ("nokey", "de") gives "nokey". A known key with a
	/// lang other than "de" or "ch" throws KeyNotFoundException from the inner table.
	/// </summary>
	public static string lclForLang(string key, string lang)
	{
		if (_translations == null)
		{
			init();
		}
		
		if (_translations.ContainsKey(key))
		{
			return _translations[key][lang];
		}

		// This fallback lets an untranslated key appear on screen as its own name instead of
		// throwing.
		return key;
		
	}

	/// <summary>
	/// Switches every later lcl call to the de variant; strings already fetched keep their old
	/// text. No shown method switches back, though Language can be assigned directly.
	/// </summary>
	public static void SetAsGerman()
	{
		isGerman = true;
		Language = "de";
	}
	
	/// <summary>
	/// Reads Language on each call, so a change to Language affects the next lookup without
	/// rebuilding the table.
	/// </summary>
	public static string lcl(string key)
	{
		return lclForLang(key, Language);
	}
	
	/// <summary>
	/// Returns both variants of a key as the inner dictionary's live Values collection, in an order
	/// that Dictionary does not specify. Unlike lclForLang there is no fallback: an unknown key
	/// throws KeyNotFoundException.
	/// </summary>
	public static ICollection<string> lclAll(string key) 
	{
		if (_translations == null)
		{
			init();
		}
		
		return _translations[key].Values;
	}
}
