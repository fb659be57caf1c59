/*
 * Stores the game's display texts as key and value pairs parsed from a tab-separated definition
 * text, and returns them by key. Load splits the text into rows and keeps each row whose first two
 * tab-separated fields give a key and a value. It writes them into one private dictionary that
 * lasts as long as the Terms instance. Reads go through the public string indexer or through a
 * named property that passes a fixed key to the private dictionary's lenient indexer. Both paths
 * return an empty string for a key that has no row. Load never clears earlier entries, so later
 * texts add to or replace earlier ones, and every read before the first Load returns an empty
 * string.
 */
using System.Collections.Generic;
using System;

namespace FennoRo.Models
{
    /// <summary>
    /// An instance's only state is the dictionary in _terms. Two instances loaded from different
    /// definition texts therefore answer independently, and the same instance answers differently
    /// after each Load that touches a key.
    /// </summary>
    public class Terms
    {
        /// <summary>
        /// A dictionary whose indexer is replaced by a lenient one: reading a key with no entry
        /// gives an empty string instead of a KeyNotFoundException. Keys use the default string
        /// comparer, so lookups are ordinal and case-sensitive. A row keyed "ok" does not answer a
        /// read of "Ok".
        /// </summary>
        private class TermDictionary : Dictionary<string, string>
        {
            /// <summary>
            /// Because it is declared with new, this indexer hides the base indexer rather than
            /// overriding it. The lenient read applies only when the call goes through a reference
            /// typed as TermDictionary. _terms is declared with that type, which is why every
            /// property below gets the empty-string result. If the field were cast to
            /// Dictionary&lt;string, string&gt;, the call would reach the base indexer, which
            /// throws for missing keys.
            /// </summary>
            public new string this[string key]
            {
                get
                {
                    // On a miss, TryGetValue leaves term null and returns false. The conditional
                    // then picks string.Empty, so a caller can't tell a stored empty value from a
                    // missing key. Example: after loading only the row "Ok", tab, "OK", reading
                    // "Ok" returns "OK" and reading "Back" returns an empty string.
                    string term;
                    return TryGetValue(key, out term) ? term : string.Empty;
                }
                // Writes through the base indexer, which adds a new entry or replaces the value of
                // an existing key without throwing. When a definition repeats a key, the value
                // read last is the one kept.
                set { base[key] = value; }
            }
        }
        /// <summary>
        /// Created by the field initializer before the constructor body runs. The dictionary
        /// therefore exists even if Load is never called, and every lookup then returns an empty
        /// string. It is private, and only Load writes to it.
        /// </summary>
        private TermDictionary _terms = new TermDictionary();
        /// <summary>
        /// Does no work of its own; the instance holds no texts until Load is called with a
        /// definition.
        /// </summary>
        public Terms()
        {
        }
        /// <summary>
        /// Read-only access by any key, including keys that have no named property below. There is
        /// no setter, so entries can enter the dictionary only through Load.
        /// </summary>
        public string this[string key]
        {
            get
            {
                // Starts as null; TryGetValue overwrites it in every case, so this initial value
                // is never returned.
                string value = null;
                // Calls the dictionary's TryGetValue directly rather than its lenient indexer, and
                // returns the stored text only on a hit. The key is not checked for null here, so
                // a null key makes Dictionary's TryGetValue throw ArgumentNullException instead of
                // returning an empty string.
                if (_terms.TryGetValue(key, out value) == true)
                {
                    return value;
                }
                // Reached for every key that has no row. This includes keys that differ from a
                // loaded key only in letter case, since the comparison is ordinal.
                return string.Empty;
            }
        }
        /// <summary>
        /// Parses a whole definition text, one entry per row, and merges the entries into those
        /// already held. A kept row needs a key, then a tab, then a value. Columns after the second
        /// are split off but ignored. Earlier contents are never cleared, so calling Load twice
        /// with overlapping keys leaves the second text's values. A null termDefinition throws
        /// NullReferenceException at the Split call, before anything is stored.
        /// </summary>
        public void Load(string termDefinition)
        {
            // Rows are split only at '\n', so a real line break can never sit inside a value. With
            // '\r\n' line ends, the '\r' stays on the last field of its row. Example: the text
            // "Ok", tab, "OK", '\r', '\n', "Back", tab, "Back" yields the rows "Ok", tab, "OK",
            // '\r' and "Back", tab, "Back".
            string[] lines = termDefinition.Split('\n');
            // Rows are handled in text order, and that order decides which value wins when a key
            // appears more than once.
            foreach (string row in lines)
            {
                // Any row whose first character is '/' is dropped whole as a comment, even if it
                // contains tabs, so no stored key can begin with '/'. A row with leading spaces
                // before the slash is not caught here. It then goes to the field-count test below.
                if (row.StartsWith("/")) continue;
                // Splits at every tab, so a value can't contain a tab. For the row "Msg", tab,
                // "A", tab, "B", the key is "Msg", the value is "A" and "B" is discarded.
                string[] datas = row.Split('\t');
                // Skips rows with fewer than two fields. That covers blank rows, the empty last
                // element left by a trailing '\n', and any row with no tab. A row made of a key
                // and a single trailing tab still passes, with an empty second field, and stores
                // an empty value.
                if (datas.Length < 2) continue;
                // Removes every U+FEFF byte order mark character from the key, wherever it
                // appears. This matters for the first row when the text starts with a byte order
                // mark, because that key would otherwise not match the plain name. Nothing else is
                // trimmed, so spaces around a key stay part of it and make it a different key.
                string key = datas[0].Replace("\uFEFF", string.Empty);
                // Turns each two-character sequence of a backslash followed by the letter n into a
                // real newline; this is how a multi-line text is written on one row. Example: the
                // field Line1, backslash, n, Line2 is stored as "Line1", a line break, then
                // "Line2". Other backslash sequences are kept exactly as written.
                string value = datas[1].Replace("\\n", "\n");
                // Goes through TermDictionary's set accessor, so a duplicate key replaces the
                // earlier value instead of throwing, as Dictionary.Add would.
                _terms[key] = value;
            }
        }

        /// <summary>
        /// Unless a comment below says otherwise, each named property passes its own name as the
        /// key. The definition row must spell that key exactly, with the same letter case. Renaming
        /// a property in code does not change the key it reads, and a property whose row is absent
        /// returns an empty string.
        /// </summary>
        public string Copyright { get { return _terms["Copyright"]; } }

        // ゲーム用語
        public string Infomation { get { return _terms["Infomation"]; } }
        /// <summary>
        /// Every read looks the key up again rather than caching. A Load made later changes what
        /// later reads return, while strings already handed out keep the text they had.
        /// </summary>
        public string CurrentLevel { get { return _terms["CurrentLevel"]; } }
        public string Card { get { return _terms["Card"]; } }
        public string ElementLabel { get { return _terms["ElementLabel"]; } }
        /// <summary>
        /// Arrow, comma, colon and similar symbols come from the definition like any other entry,
        /// so even single characters can differ from one definition text to another. A missing row
        /// yields an empty string, never a built-in default symbol.
        /// </summary>
        public string RightArrow { get { return _terms["RightArrow"]; } }
        public string DownArrow { get { return _terms["DownArrow"]; } }
        public string DesignRightArrow { get { return _terms["DesignRightArrow"]; } }
        public string Comma { get { return _terms["Comma"]; } }
        public string Colon { get { return _terms["Colon"]; } }
        public string Times { get { return _terms["Times"]; } }
        public string Nought { get { return _terms["Nought"]; } }
        public string Cross { get { return _terms["Cross"]; } }
        public string Own { get { return _terms["Own"]; } }
        public string Name { get { return _terms["Name"]; } }
        public string World { get { return _terms["World"]; } }
        /// <summary>
        /// The four diagonal direction names and RandomDirection are separate keys. Nothing here
        /// derives one from another, so each needs its own row in the definition.
        /// </summary>
        public string NorthEast { get { return _terms["NorthEast"]; } }
        public string NorthWest { get { return _terms["NorthWest"]; } }
        public string SouthEast { get { return _terms["SouthEast"]; } }
        public string SouthWest { get { return _terms["SouthWest"]; } }
        public string RandomDirection { get { return _terms["RandomDirection"]; } }
        public string Sort { get { return _terms["Sort"]; } }
        /// <summary>
        /// Gold, Mana and Crystal are independent keys. Loading one resource name supplies nothing
        /// for the others, and any missing one reads as an empty string.
        /// </summary>
        public string Gold { get { return _terms["Gold"]; } }
        public string Mana { get { return _terms["Mana"]; } }
        public string Crystal { get { return _terms["Crystal"]; } }
        public string Population { get { return _terms["Population"]; } } // 人口数
        public string PopulationUnit { get { return _terms["PopulationUnit"]; } } // 人口単位
        /// <summary>
        /// Fame, UsingFame and LackOfFame each read their own row. A definition that has Fame but
        /// not LackOfFame still returns an empty string for LackOfFame.
        /// </summary>
        public string Fame { get { return _terms["Fame"]; } }
        public string UsingFame { get { return _terms["UsingFame"]; } }
        public string LackOfFame { get { return _terms["LackOfFame"]; } }

        /// <summary>
        /// This class never joins texts together. LevelLimit, Of and LevelUp each return only their
        /// own stored value, exactly as Load stored it.
        /// </summary>
        public string LevelLimit { get { return _terms["LevelLimit"]; } }
        public string Of { get { return _terms["Of"]; } }
        public string LevelUp { get { return _terms["LevelUp"]; } }

        /// <summary>
        /// The key here begins with a lowercase letter and is spelled exactly as the property name.
        /// Because the lookup is ordinal, the definition row must use that same spelling and case.
        /// </summary>
        public string isNessary { get { return _terms["isNessary"]; } }
        public string RequiredFame { get { return _terms["RequiredFame"]; } }
        public string CurrentFame { get { return _terms["CurrentFame"]; } }
        /// <summary>
        /// RequiredFame, CurrentFame and TotalFame are separate entries. Their values are returned
        /// as text only; no numbers are inserted into them here.
        /// </summary>
        public string TotalFame { get { return _terms["TotalFame"]; } }

        /// <summary>
        /// Move and GoTo are distinct keys. A definition that supplies only one of them leaves the
        /// other as an empty string.
        /// </summary>
        public string Move { get { return _terms["Move"]; } }
        public string GoTo { get { return _terms["GoTo"]; } }
        public string And { get { return _terms["And"]; } }
        /// <summary>
        /// And and Or are stored like every other entry. A value that should begin or end with a
        /// space must carry that space in the value field, because Load trims nothing from values.
        /// </summary>
        public string Or { get { return _terms["Or"]; } }

        public string TerritoryBase { get { return _terms["TerritoryBase"]; } }

        /// <summary>
        /// WasDeleted is returned as stored, with any backslash-n sequences already turned into
        /// line breaks by Load.
        /// </summary>
        public string WasDeleted { get { return _terms["WasDeleted"]; } }
        // アプリケーション用語
        public string ErrorText { get { return _terms["ErrorText"]; } }
        /// <summary>
        /// ErrorText and ReloadText come from the same dictionary as every game text. If they are
        /// read before Load has stored their rows, they return empty strings.
        /// </summary>
        public string ReloadText { get { return _terms["ReloadText"]; } }

        public string AssetBundleIsIncomplete { get { return _terms["AssetBundleIsIncomplete"]; } }
        /// <summary>
        /// MoneySymbol and the two medal symbol keys after it are plain texts from the definition.
        /// No number or currency formatting is applied in this class.
        /// </summary>
        public string MoneySymbol { get { return _terms["MoneySymbol"]; } }
        public string MobageiOSMedalSymbol { get { return _terms["MobageiOSMedalSymbol"]; } }
        public string MobageAndroidMedalSymbol { get { return _terms["MobageAndroidMedalSymbol"]; } }

        /// <summary>
        /// Done, Day and NPC are short labels. They behave like every other key: they are found
        /// only by an exact match and are empty when absent.
        /// </summary>
        public string Done { get { return _terms["Done"]; } }
        public string Day { get { return _terms["Day"]; } }
        public string NPC { get { return _terms["NPC"]; } }

        /// <summary>
        /// The six keys in this block each need their own row. Consume and Consumption are
        /// different keys, so a row for one does not answer the other.
        /// </summary>
        public string Consumption { get { return _terms["Consumption"]; } }
        public string Possession { get { return _terms["Possession"]; } }
        public string Edit { get { return _terms["Edit"]; } }
        public string Sell { get { return _terms["Sell"]; } }
        public string Consume { get { return _terms["Consume"]; } }
        public string Nothing { get { return _terms["Nothing"]; } }

        /// <summary>
        /// FileAccessViolation reads its own row and has no fallback. Before Load, or without that
        /// row, it is an empty string.
        /// </summary>
        public string FileAccessViolation { get { return _terms["FileAccessViolation"]; } }

        /// <summary>
        /// The advantage and weak element labels are a pair of separate keys. Supplying one does
        /// not supply the other.
        /// </summary>
        public string AdvantageElementLabel { get { return _terms["AdvantageElementLabel"]; } }
        public string WeakElementLabel { get { return _terms["WeakElementLabel"]; } }

        /// <summary>
        /// Tu is a two-letter key read by exact, case-sensitive match. A row keyed "TU" or "tu" is
        /// not found.
        /// </summary>
        public string Tu { get { return _terms["Tu"]; } }
        public string UserName { get { return _terms["UserName"]; } }
        /// <summary>
        /// Reward and RewardText, further down, are different keys, as are Reward and the other
        /// reward-related keys. Each one needs its own row.
        /// </summary>
        public string Reward { get { return _terms["Reward"]; } }

        // 何かに使われているもの
        public string ViewMore { get { return _terms["ViewMore"]; } } // あと何かかかった時用プレースホルダ
        /// <summary>
        /// On and Off are separate keys. This class does not treat either as a boolean; it only
        /// returns the stored text.
        /// </summary>
        public string On { get { return _terms["On"]; } } // 有効
        public string Off { get { return _terms["Off"]; } } // 無効

        /// <summary>
        /// The two back-navigation messages are independent rows. A message spanning several lines
        /// must be written on one row with backslash-n sequences, because a real line break would
        /// end the row.
        /// </summary>
        public string BackToTitleMessage { get { return _terms["BackToTitleMessage"]; } }
        public string BackToGameMessage { get { return _terms["BackToGameMessage"]; } }


        // 共通用語
        public string Progresses { get { return _terms["Progresses"]; } }
        /// <summary>
        /// Begining is spelled as written here, and the definition row must use that exact spelling
        /// to be found.
        /// </summary>
        public string Begining { get { return _terms["Begining"]; } }
        public string Start { get { return _terms["Start"]; } }
        public string Accept { get { return _terms["Accept"]; } }
        public string Decline { get { return _terms["Decline"]; } }
        public string Retry { get { return _terms["Retry"]; } }
        /// <summary>
        /// The lookup is ordinal, so only a row keyed exactly "Ok" matches; rows keyed "OK" or "ok"
        /// are stored but never read by this property.
        /// </summary>
        public string Ok { get { return _terms["Ok"]; } }
        public string Back { get { return _terms["Back"]; } }
        public string Close { get { return _terms["Close"]; } }
        /// <summary>
        /// Detail and ShowDetails read separate rows. Neither falls back to the other when its own
        /// row is missing.
        /// </summary>
        public string Detail { get { return _terms["Detail"]; } }
        public string ShowDetails { get { return _terms["ShowDetails"]; } }
        public string Confirm { get { return _terms["Confirm"]; } }
        public string NeedChange { get { return _terms["NeedChange"]; } }
        /// <summary>
        /// Delete and the confirm texts two lines down are separate keys. DeleteConfirmText and
        /// ReserveConfirmText each need their own row.
        /// </summary>
        public string Delete { get { return _terms["Delete"]; } }
        public string Register { get { return _terms["Register"]; } }
        public string Store { get { return _terms["Store"]; } }
        public string EnterToGame { get { return _terms["EnterToGame"]; } }
        public string Next { get { return _terms["Next"]; } }
        public string DeleteConfirmText { get { return _terms["DeleteConfirmText"]; } }
        public string ReserveConfirmText { get { return _terms["ReserveConfirmText"]; } }
        /// <summary>
        /// Submit, like every label in this block, is re-read from the dictionary on each access. A
        /// later Load with a new Submit row changes what the next read returns.
        /// </summary>
        public string Submit { get { return _terms["Submit"]; } }

        // エラーメッセージ
        public string TimeoutErrorMessage { get { return _terms["TimeoutErrorMessage"]; } }
        /// <summary>
        /// ClearTutorialMessage and ClearQuestMessage are distinct keys, and each is empty until
        /// its own row is loaded.
        /// </summary>
        public string ClearTutorialMessage { get { return _terms["ClearTutorialMessage"]; } }
        public string ClearQuestMessage { get { return _terms["ClearQuestMessage"]; } }
        public string MaxRegisterCountMessage { get { return _terms["MaxRegisterCountMessage"]; } }
        public string NoVacancyDirection { get { return _terms["NoVacancyDirection"]; } }
        /// <summary>
        /// The dialog titles and messages come in pairs of separate keys. Loading a Title row does
        /// nothing for the matching Message row.
        /// </summary>
        public string GameEscapeDialogTitle { get { return _terms["GameEscapeDialogTitle"]; } }
        public string GameEscapeDialogMessage { get { return _terms["GameEscapeDialogMessage"]; } }
        public string ReturnTitleDialogTitle { get { return _terms["ReturnTitleDialogTitle"]; } }
        public string ReturnTitleDialogMessage { get { return _terms["ReturnTitleDialogMessage"]; } }
        /// <summary>
        /// NetworkError comes from the loaded definition like every other text. Until Load runs it
        /// is an empty string.
        /// </summary>
        public string NetworkError { get { return _terms["NetworkError"]; } }
        public string GameLoginErrorMessage { get { return _terms["GameLoginErrorMessage"]; } }
        /// <summary>
        /// The four keys from here to the login-complete message share one prefix. Each is still
        /// looked up on its own, and keys are spelled exactly as the property names, including
        /// AlredyLogin.
        /// </summary>
        public string MobageAuthorizeError { get { return _terms["MobageAuthorizeError"]; } }
        public string MobageNewStartMessage { get { return _terms["MobageNewStartMessage"]; } }
        public string MobageAlredyLoginMessage { get { return _terms["MobageAlredyLoginMessage"]; } }
        public string MobageLoginCompleteMessage { get { return _terms["MobageLoginCompleteMessage"]; } }
        /// <summary>
        /// ConfirmInitCard reads a single row; an empty result means the row is missing or its
        /// value field is empty.
        /// </summary>
        public string ConfirmInitCard { get { return _terms["ConfirmInitCard"]; } }

        /// <summary>
        /// CastleDirection, Destruction, Cancel and Set are independent short keys, each matched
        /// exactly.
        /// </summary>
        public string CastleDirection { get { return _terms["CastleDirection"]; } }
        public string Destruction { get { return _terms["Destruction"]; } }
        public string Cancel { get { return _terms["Cancel"]; } }
        public string Set { get { return _terms["Set"]; } }
        public string GotoSite { get { return _terms["GotoSite"]; } }
        /// <summary>
        /// ReloadChargeCPList keeps its mixed-case abbreviation as part of the key, so the row must
        /// match that case.
        /// </summary>
        public string ReloadChargeCPList { get { return _terms["ReloadChargeCPList"]; } }
        public string Lost { get { return _terms["Lost"]; } }
        /// <summary>
        /// ConfirmPayment and MoveConfirmPayment are separate rows. The longer key does not fall
        /// back to the shorter one.
        /// </summary>
        public string ConfirmPayment { get { return _terms["ConfirmPayment"]; } }
        public string MoveConfirmPayment { get { return _terms["MoveConfirmPayment"]; } }


        /// <summary>
        /// The restore and charge-complete texts each come from their own row, returned unchanged
        /// apart from Load's line-break conversion.
        /// </summary>
        public string ConfirmRestoreTransaction { get { return _terms["ConfirmRestoreTransaction"]; } }
        public string NoRestoreItem { get { return _terms["NoRestoreItem"]; } }
        public string ChargeCPComplete { get { return _terms["ChargeCPComplete"]; } }

        /// <summary>
        /// Resopond is spelled as written in both this key and ReserveStockResopondMessage below,
        /// and the definition rows must use that spelling.
        /// </summary>
        public string DeleteResopondMessage { get { return _terms["DeleteResopondMessage"]; } }
        public string LimitStockMessage { get { return _terms["LimitStockMessage"]; } }
        public string ReserveStockResopondMessage { get { return _terms["ReserveStockResopondMessage"]; } }
        /// <summary>
        /// RequiredTime is returned as stored text. No time value is formatted into it here.
        /// </summary>
        public string RequiredTime { get { return _terms["RequiredTime"]; } }
        /// <summary>
        /// A value longer than one line must be written on one row using backslash-n, because Load
        /// ends a row at each real line break.
        /// </summary>
        public string FailedRegisterContinuationMessage { get { return _terms["FailedRegisterContinuationMessage"]; } }

        /// <summary>
        /// The login and activation messages in this block are four separate keys, each matched
        /// exactly.
        /// </summary>
        public string NewGameStartMessage { get { return _terms["NewGameStartMessage"]; } }
        /// <summary>
        /// NotExsistAcountMessage is spelled as written here, and the row key must match it
        /// exactly.
        /// </summary>
        public string NotExsistAcountMessage { get { return _terms["NotExsistAcountMessage"]; } }
        public string NewLoginActivationAuthMessage { get { return _terms["NewLoginActivationAuthMessage"]; } }
        public string AlreadyLoginActivationAuthMessage { get { return _terms["AlreadyLoginActivationAuthMessage"]; } }

        /// <summary>
        /// GameExitDialogMessage and GameForceExitDialogMessage are distinct keys. Neither replaces
        /// the other when it is missing.
        /// </summary>
        public string GameExitDialogMessage { get { return _terms["GameExitDialogMessage"]; } }
        public string GameForceExitDialogMessage { get { return _terms["GameForceExitDialogMessage"]; } }

        /// <summary>
        /// NoncompliantWarning reads its own row. It is empty if read before Load stores that row.
        /// </summary>
        public string NoncompliantWarning { get { return _terms["NoncompliantWarning"]; } }

        // アプリケーションの案内
        public string Parameter { get { return _terms["Parameter"]; } }
        /// <summary>
        /// CombatPower and TotalCombatPower are distinct keys. This class computes no values; it
        /// returns the stored labels only.
        /// </summary>
        public string CombatPower { get { return _terms["CombatPower"]; } }
        public string TotalCombatPower { get { return _terms["TotalCombatPower"]; } }
        public string HP { get { return _terms["HP"]; } }
        public string MP { get { return _terms["MP"]; } }
        /// <summary>
        /// AttackPoint and BaseAttackPoint, further down, are separate keys. The Base-prefixed
        /// labels each need their own rows.
        /// </summary>
        public string AttackPoint { get { return _terms["AttackPoint"]; } }
        public string SpeedPoint { get { return _terms["SpeedPoint"]; } }
        public string MovePoint { get { return _terms["MovePoint"]; } }
        public string DestroyPower { get { return _terms["DestroyPower"]; } }
        public string ServantCount { get { return _terms["ServantCount"]; } }
        public string UnionCount { get { return _terms["UnionCount"]; } }
        /// <summary>
        /// MaxHP and MaxMP use uppercase abbreviations in the key. Ordinal matching means a row
        /// keyed "MaxHp" is not found.
        /// </summary>
        public string MaxHP { get { return _terms["MaxHP"]; } }
        public string MaxMP { get { return _terms["MaxMP"]; } }
        public string BaseAttackPoint { get { return _terms["BaseAttackPoint"]; } }
        public string BaseSpeedPoint { get { return _terms["BaseSpeedPoint"]; } }
        public string BaseMoveSpeed { get { return _terms["BaseMoveSpeed"]; } }
        public string BaseDestroyBuilding { get { return _terms["BaseDestroyBuilding"]; } }
        /// <summary>
        /// The six resistance labels are separate keys. A definition listing only some of them
        /// leaves the rest as empty strings, with no shared fallback label.
        /// </summary>
        public string ResistFire { get { return _terms["ResistFire"]; } }
        public string ResistWater { get { return _terms["ResistWater"]; } }
        public string ResistWind { get { return _terms["ResistWind"]; } }
        public string ResistEarth { get { return _terms["ResistEarth"]; } }
        public string ResistLight { get { return _terms["ResistLight"]; } }
        public string ResistDark { get { return _terms["ResistDark"]; } }
        /// <summary>
        /// DisplayResistance and HideResistance read separate rows. This class keeps no display
        /// state; the names only choose which text is returned.
        /// </summary>
        public string DisplayResistance { get { return _terms["DisplayResistance"]; } }
        public string HideResistance { get { return _terms["HideResistance"]; } }
        public string UnDeployment { get { return _terms["UnDeployment"]; } }
        public string Morale { get { return _terms["Morale"]; } }
        /// <summary>
        /// RecoveryRemainingTime and RecoveryRemainingWarning are distinct keys, each returned as
        /// stored.
        /// </summary>
        public string RecoveryRemainingTime { get { return _terms["RecoveryRemainingTime"]; } }
        public string RecoveryRemainingWarning { get { return _terms["RecoveryRemainingWarning"]; } }
        /// <summary>
        /// The two parameter-display labels are a pair of independent rows, one key each.
        /// </summary>
        public string DisplayOnlyBaseParameter { get { return _terms["DisplayOnlyBaseParameter"]; } }
        public string DisplayIncludingBonusParameter { get { return _terms["DisplayIncludingBonusParameter"]; } }
        /// <summary>
        /// Skill, Ability, AbilityRank and SkillAndAbility are four keys. SkillAndAbility is its
        /// own row; it is not built from Skill and Ability.
        /// </summary>
        public string Skill { get { return _terms["Skill"]; } }
        public string Ability { get { return _terms["Ability"]; } }
        public string AbilityRank { get { return _terms["AbilityRank"]; } }
        public string SkillAndAbility { get { return _terms["SkillAndAbility"]; } }
        public string ToNextLevel { get { return _terms["ToNextLevel"]; } }
        /// <summary>
        /// City reads one row; nothing here relates it to the village or territory keys elsewhere
        /// in the class.
        /// </summary>
        public string City { get { return _terms["City"]; } }

        /// <summary>
        /// The facility action labels in this block each read their own row. PrepareRebuildFacility
        /// and RebuildFacility are separate.
        /// </summary>
        public string ConstructionFacility { get { return _terms["ConstructionFacility"]; } }
        public string LevelUpFacility { get { return _terms["LevelUpFacility"]; } }
        public string PrepareExtensionFacility { get { return _terms["PrepareExtensionFacility"]; } }
        public string RebuildFacility { get { return _terms["RebuildFacility"]; } }
        public string PrepareRebuildFacility { get { return _terms["PrepareRebuildFacility"]; } }
        public string DestructionFacility { get { return _terms["DestructionFacility"]; } }
        /// <summary>
        /// ReturnToTerritory is looked up exactly. A row keyed with different capitals is stored
        /// but never read here.
        /// </summary>
        public string ReturnToTerritory { get { return _terms["ReturnToTerritory"]; } }

        /// <summary>
        /// ChangeVillage and the building-state labels after it return stored texts only. No timing
        /// data is held in this class.
        /// </summary>
        public string ChangeVillage { get { return _terms["ChangeVillage"]; } }
        public string BuildingNow { get { return _terms["BuildingNow"]; } }
        public string RemainingTime { get { return _terms["RemainingTime"]; } }
        public string ConstructionTime { get { return _terms["ConstructionTime"]; } }
        public string CancelConstruction { get { return _terms["CancelConstruction"]; } }
        /// <summary>
        /// The build, extend and rebuild confirmations come in plain and Charge-prefixed variants,
        /// and each variant is its own key. Supplying only the plain rows leaves the
        /// Charge-prefixed reads empty.
        /// </summary>
        public string BuildFacilityConfirmation { get { return _terms["BuildFacilityConfirmation"]; } }
        public string ExtendFacilityConfirmation { get { return _terms["ExtendFacilityConfirmation"]; } }
        public string RebuildFacilityConfirmation { get { return _terms["RebuildFacilityConfirmation"]; } }
        public string ChargeExtendFacilityConfirmation { get { return _terms["ChargeExtendFacilityConfirmation"]; } }
        public string ChargeRebuildFacilityConfirmation { get { return _terms["ChargeRebuildFacilityConfirmation"]; } }
        public string ChargeBuildFacilityConfirmation { get { return _terms["ChargeBuildFacilityConfirmation"]; } }
        /// <summary>
        /// FinishConstructionNowConfirmation and the two ReturnTroopsNow texts are three
        /// independent rows.
        /// </summary>
        public string FinishConstructionNowConfirmation { get { return _terms["FinishConstructionNowConfirmation"]; } }
        public string ReturnTroopsNowConfirmation { get { return _terms["ReturnTroopsNowConfirmation"]; } }
        public string ReturnTroopsNowSuccess { get { return _terms["ReturnTroopsNowSuccess"]; } }
        public string DestroyFacilityConfirmation { get { return _terms["DestroyFacilityConfirmation"]; } }
        /// <summary>
        /// The two queue-cancel texts are separate keys, with the After variant reading its own
        /// row.
        /// </summary>
        public string FacilityQueueCancelText { get { return _terms["FacilityQueueCancelText"]; } }
        public string FacilityQueueCancelAfterText { get { return _terms["FacilityQueueCancelAfterText"]; } }
        /// <summary>
        /// The Is-prefixed state texts in this block are plain strings. Nothing here checks the
        /// state they name.
        /// </summary>
        public string IsLevelMax { get { return _terms["IsLevelMax"]; } }
        public string IsBuildQueueMax { get { return _terms["IsBuildQueueMax"]; } }
        public string IsBuilding { get { return _terms["IsBuilding"]; } }
        public string IsDestroying { get { return _terms["IsDestroying"]; } }
        public string RequiredResources { get { return _terms["RequiredResources"]; } }
        public string ScarcityOfResources { get { return _terms["ScarcityOfResources"]; } }
        public string IsBuildCountMax { get { return _terms["IsBuildCountMax"]; } }
        /// <summary>
        /// CanBuildExceptHomeVillage and CanBuildOnlyHomeVillage are distinct keys that differ in
        /// one word. Each must be present separately.
        /// </summary>
        public string CanBuildExceptHomeVillage { get { return _terms["CanBuildExceptHomeVillage"]; } }
        public string CanBuildOnlyHomeVillage { get { return _terms["CanBuildOnlyHomeVillage"]; } }
        public string ThisVillageChanging { get { return _terms["ThisVillageChanging"]; } }
        /// <summary>
        /// CastleFallEnd and EnableRebuild read their own rows; both are empty until loaded.
        /// </summary>
        public string CastleFallEnd { get { return _terms["CastleFallEnd"]; } }
        public string EnableRebuild { get { return _terms["EnableRebuild"]; } }
        public string StayingPowerForVillage { get { return _terms["StayingPowerForVillage"]; } }
        /// <summary>
        /// RequiredFacilityCount, SameVillage and RequiredFacility are three separate entries.
        /// </summary>
        public string RequiredFacilityCount { get { return _terms["RequiredFacilityCount"]; } }
        public string SameVillage { get { return _terms["SameVillage"]; } }
        public string RequiredFacility { get { return _terms["RequiredFacility"]; } }
        /// <summary>
        /// RequiredFacilityForDependence is spelled with "ence", while CanNotBuildForDependance on
        /// the next line uses "ance". Each definition row must match its own property's spelling.
        /// </summary>
        public string RequiredFacilityForDependence { get { return _terms["RequiredFacilityForDependence"]; } }
        public string CanNotBuildForDependance { get { return _terms["CanNotBuildForDependance"]; } }

        /// <summary>
        /// Union and UnionHistory are different keys, and Cost and Material are independent rows.
        /// </summary>
        public string Union { get { return _terms["Union"]; } }
        public string UnionHistory { get { return _terms["UnionHistory"]; } }
        public string Cost { get { return _terms["Cost"]; } }
        public string Material { get { return _terms["Material"]; } }
        /// <summary>
        /// BaseCardLabel and BaseCard, further down, are separate keys, so one row does not answer
        /// both.
        /// </summary>
        public string BaseCardLabel { get { return _terms["BaseCardLabel"]; } }
        public string CardCount { get { return _terms["CardCount"]; } }
        /// <summary>
        /// LimitBreak and its two warning messages are three separate rows.
        /// </summary>
        public string LimitBreak { get { return _terms["LimitBreak"]; } }
        public string LimitBreakInvalidMessage { get { return _terms["LimitBreakInvalidMessage"]; } }
        public string LimitBreakMismatchedMessage { get { return _terms["LimitBreakMismatchedMessage"]; } }
        /// <summary>
        /// CardOverCostAndTroopMessage and DeckWarningShortageRequiredHpMessage each read one row,
        /// stored as written apart from the newline conversion.
        /// </summary>
        public string CardOverCostAndTroopMessage { get { return _terms["CardOverCostAndTroopMessage"]; } }
        public string DeckWarningShortageRequiredHpMessage { get { return _terms["DeckWarningShortageRequiredHpMessage"]; } }

        /// <summary>
        /// The union warning texts in this block each map to their own key. None is assembled from
        /// the others.
        /// </summary>
        public string UnionCardNotSetWarningMessage { get { return _terms["UnionCardNotSetWarningMessage"]; } }
        public string UnionInPossessionRarityWarningMessage { get { return _terms["UnionInPossessionRarityWarningMessage"]; } }
        public string UnionInPossessionLimitBreakWarningMessage { get { return _terms["UnionInPossessionLimitBreakWarningMessage"]; } }
        public string UnionInPossessionTroopsWarningMessage { get { return _terms["UnionInPossessionTroopsWarningMessage"]; } }
        public string UnionInPossessionSkillWarningMessage { get { return _terms["UnionInPossessionSkillWarningMessage"]; } }
        /// <summary>
        /// UnionInPossessionLimitBreakCount is a separate key from UnionLimitBreakCard on the next
        /// line.
        /// </summary>
        public string UnionInPossessionLimitBreakCount { get { return _terms["UnionInPossessionLimitBreakCount"]; } }
        public string UnionLimitBreakCard { get { return _terms["UnionLimitBreakCard"]; } }
        public string UnionLostTroop { get { return _terms["UnionLostTroop"]; } }
        /// <summary>
        /// UnionLostRarerity is spelled as written, and the definition row must use that exact key.
        /// </summary>
        public string UnionLostRarerity { get { return _terms["UnionLostRarerity"]; } }
        public string UnionLostSkill { get { return _terms["UnionLostSkill"]; } }
        public string UnionLostCard { get { return _terms["UnionLostCard"]; } }
        /// <summary>
        /// The Start and StartSingle messages are distinct keys; the Single variant does not fall
        /// back to the plain one.
        /// </summary>
        public string UnionLevelUpStartMessage { get { return _terms["UnionLevelUpStartMessage"]; } }
        public string UnionLevelUpStartSingleMessage { get { return _terms["UnionLevelUpStartSingleMessage"]; } }
        public string UnionLevelUpFinishMessage { get { return _terms["UnionLevelUpFinishMessage"]; } }
        /// <summary>
        /// The three point-selection texts are separate rows: the message, the SP label and the
        /// payment label.
        /// </summary>
        public string UnionPointSelectionMessage { get { return _terms["UnionPointSelectionMessage"]; } }
        public string UnionPointSelectionSP { get { return _terms["UnionPointSelectionSP"]; } }
        public string UnionPointSelectionPayment { get { return _terms["UnionPointSelectionPayment"]; } }
        /// <summary>
        /// UnionSelectTheSkillMessage and UnionSubmitAddSkillButton read their own rows.
        /// UnionLevelUpCardStatusMessage follows the same rule.
        /// </summary>
        public string UnionSelectTheSkillMessage { get { return _terms["UnionSelectTheSkillMessage"]; } }
        public string UnionSubmitAddSkillButton { get { return _terms["UnionSubmitAddSkillButton"]; } }
        public string UnionLevelUpCardStatusMessage { get { return _terms["UnionLevelUpCardStatusMessage"]; } }
        /// <summary>
        /// The add-skill chance texts are four keys. The "2"-suffixed ones two lines down are
        /// entries separate from their unsuffixed partners.
        /// </summary>
        public string UnionAddSkillStartChallenge { get { return _terms["UnionAddSkillStartChallenge"]; } }
        public string UnionAddSkillSPChance { get { return _terms["UnionAddSkillSPChance"]; } }
        public string UnionAddSkillCPChance { get { return _terms["UnionAddSkillCPChance"]; } }
        /// <summary>
        /// UnionAddSkillSPChance2 is not derived from UnionAddSkillSPChance. The digit is part of
        /// the key, so a row for one supplies nothing for the other.
        /// </summary>
        public string UnionAddSkillSPChance2 { get { return _terms["UnionAddSkillSPChance2"]; } }
        public string UnionAddSkillCPChance2 { get { return _terms["UnionAddSkillCPChance2"]; } }
        /// <summary>
        /// The result messages from here down come in plain and AddSkill variants, and in Failure,
        /// Success and GreatSuccess forms, one row each.
        /// </summary>
        public string UnionEndCautionLostCard { get { return _terms["UnionEndCautionLostCard"]; } }
        public string UnionFailureMessage { get { return _terms["UnionFailureMessage"]; } }
        public string UnionSuccessMessage { get { return _terms["UnionSuccessMessage"]; } }
        public string UnionGreatSuccessMessage { get { return _terms["UnionGreatSuccessMessage"]; } }
        public string UnionAddSkillFailureMessage { get { return _terms["UnionAddSkillFailureMessage"]; } }
        public string UnionAddSkillSuccessMessage { get { return _terms["UnionAddSkillSuccessMessage"]; } }
        public string UnionAddSkillGreatSuccessMessage { get { return _terms["UnionAddSkillGreatSuccessMessage"]; } }

        /// <summary>
        /// The three rarity and parameter warning messages are independent keys in a group of their
        /// own.
        /// </summary>
        public string UnionRarityLevelWarningMessage { get { return _terms["UnionRarityLevelWarningMessage"]; } }
        public string UnionMultiLevelUpRarityWarningMessage { get { return _terms["UnionMultiLevelUpRarityWarningMessage"]; } }
        public string UnionMultiLevelUpMaxParameterWarningMessage { get { return _terms["UnionMultiLevelUpMaxParameterWarningMessage"]; } }

        /// <summary>
        /// UnionCostPoint and UnionTips are returned as stored. UnionTips may span several lines if
        /// its row uses backslash-n sequences.
        /// </summary>
        public string UnionCostPoint { get { return _terms["UnionCostPoint"]; } }
        public string UnionTips { get { return _terms["UnionTips"]; } }

        /// <summary>
        /// Deck, BaseUnion and SkillFromUnion are separate keys, each matched exactly.
        /// </summary>
        public string Deck { get { return _terms["Deck"]; } }
        public string BaseUnion { get { return _terms["BaseUnion"]; } }
        public string SkillFromUnion { get { return _terms["SkillFromUnion"]; } }
        public string PointIsNotEnough { get { return _terms["PointIsNotEnough"]; } }
        /// <summary>
        /// NecessaryCPoint and NecessaryCP, three lines down, are different keys because the lookup
        /// is ordinal, so each needs its own row.
        /// </summary>
        public string NecessaryCPoint { get { return _terms["NecessaryCPoint"]; } }
        public string NecessaryPoint { get { return _terms["NecessaryPoint"]; } }
        public string NecessarySP { get { return _terms["NecessarySP"]; } }
        public string NecessaryCP { get { return _terms["NecessaryCP"]; } }
        /// <summary>
        /// WannaUnion is a short key separate from WannaUnionFollowingCard later on.
        /// </summary>
        public string WannaUnion { get { return _terms["WannaUnion"]; } }
        /// <summary>
        /// The First and Last part texts are two independent rows. This class does not combine them
        /// or place anything between them.
        /// </summary>
        public string FollowingCardsListForUnionFirstPart { get { return _terms["FollowingCardsListForUnionFirstPart"]; } }
        public string FollowingCardsListForUnionLastPart { get { return _terms["FollowingCardsListForUnionLastPart"]; } }

        // LevelUp
        public string LevelUpFromUnion { get { return _terms["LevelUpFromUnion"]; } }
        /// <summary>
        /// CardLevelIs and SkillLevelIs read separate rows, and neither inserts a level number.
        /// </summary>
        public string CardLevelIs { get { return _terms["CardLevelIs"]; } }
        public string SkillLevelIs { get { return _terms["SkillLevelIs"]; } }

        // 合成方法の設定 （カード本体or合成種本体）
        public string CardUnionSetLimit { get { return _terms["CardUnionSetLimit"]; } }
        /// <summary>
        /// NumberOFCards, with an uppercase F, and NumberOfCards further down differ only in letter
        /// case. Since keys are ordinal, they are two distinct entries with separate rows.
        /// </summary>
        public string NumberOFCards { get { return _terms["NumberOFCards"]; } }
        /// <summary>
        /// CannotUnionSkillsNumMax and CardUnionSetTraining read their own rows, empty when absent.
        /// </summary>
        public string CannotUnionSkillsNumMax { get { return _terms["CannotUnionSkillsNumMax"]; } }
        public string CardUnionSetTraining { get { return _terms["CardUnionSetTraining"]; } }

        // Sell
        public string ProtectedCardWarningMessage { get { return _terms["ProtectedCardWarningMessage"]; } }
        /// <summary>
        /// The sell messages from here on are separate keys. The Completed, Rarity, Union, Train
        /// and DeckSet variants each need their own row.
        /// </summary>
        public string SellCardMessage { get { return _terms["SellCardMessage"]; } }
        public string SellCardCompletedMessage { get { return _terms["SellCardCompletedMessage"]; } }
        public string SellCardRarityWarningMessage { get { return _terms["SellCardRarityWarningMessage"]; } }
        public string SellCardUnionWarningMessage { get { return _terms["SellCardUnionWarningMessage"]; } }
        public string SellCardTrainWarningMessage { get { return _terms["SellCardTrainWarningMessage"]; } }
        public string SellCardDeckSetWarningMessage { get { return _terms["SellCardDeckSetWarningMessage"]; } }
        /// <summary>
        /// The three SellCardErrorMessage keys share a prefix, but each is looked up independently.
        /// The HasOne and IsMaterial suffixes are part of the key.
        /// </summary>
        public string SellCardErrorMessage { get { return _terms["SellCardErrorMessage"]; } }
        public string SellCardErrorMessageHasOne { get { return _terms["SellCardErrorMessageHasOne"]; } }
        public string SellCardErrorMessageIsMaterial { get { return _terms["SellCardErrorMessageIsMaterial"]; } }


        /// <summary>
        /// UseAsMaterial, BaseCard and MaterialCard are distinct rows. MaterialCard is not the
        /// Material key from earlier.
        /// </summary>
        public string UseAsMaterial { get { return _terms["UseAsMaterial"]; } }
        public string BaseCard { get { return _terms["BaseCard"]; } }
        public string MaterialCard { get { return _terms["MaterialCard"]; } }


        // 合成
        public string NotEnoughSP { get { return _terms["NotEnoughSP"]; } }
        /// <summary>
        /// CurrentSP and CurrentCP are separate keys. No point totals are held in this class.
        /// </summary>
        public string CurrentSP { get { return _terms["CurrentSP"]; } }
        public string CurrentCP { get { return _terms["CurrentCP"]; } }

        // コスト超過
        public string CostUpButton { get { return _terms["CostUpButton"]; } }
        /// <summary>
        /// CostUpMessage and the CostUpDialog keys each read one row. Head01 to Head03 use
        /// two-digit suffixes that must match exactly.
        /// </summary>
        public string CostUpMessage { get { return _terms["CostUpMessage"]; } }
        public string CostUpDialogDeckCostText { get { return _terms["CostUpDialogDeckCostText"]; } }
        public string CostUpDialogHead01 { get { return _terms["CostUpDialogHead01"]; } }
        public string CostUpDialogHead02 { get { return _terms["CostUpDialogHead02"]; } }
        public string CostUpDialogHead03 { get { return _terms["CostUpDialogHead03"]; } }
        /// <summary>
        /// CostUpDialogWarningText is returned with Load's line-break conversion already applied.
        /// </summary>
        public string CostUpDialogWarningText { get { return _terms["CostUpDialogWarningText"]; } }

        //チャージアイテム購入
        public string PurchaseChargeItem { get { return _terms["PurchaseChargeItem"]; } }
        /// <summary>
        /// PurchaseMessage and PurchaseExtendedMessage are different keys, and the Extended variant
        /// has no fallback.
        /// </summary>
        public string PurchaseMessage { get { return _terms["PurchaseMessage"]; } }
        public string PurchaseExtendedMessage { get { return _terms["PurchaseExtendedMessage"]; } }
        /// <summary>
        /// ChargeItemEndTime and WorldEndTime are separate labels. No date is formatted into them
        /// here.
        /// </summary>
        public string ChargeItemEndTime { get { return _terms["ChargeItemEndTime"]; } }
        public string WorldEndTime { get { return _terms["WorldEndTime"]; } }
        public string ChargeItemAddCost { get { return _terms["ChargeItemAddCost"]; } }
        /// <summary>
        /// The digits in ChargeItem7days and ChargeItem30days are part of the key strings. A row
        /// keyed with a different number or letter case is not found.
        /// </summary>
        public string ChargeItem7days { get { return _terms["ChargeItem7days"]; } }
        public string ChargeItem30days { get { return _terms["ChargeItem30days"]; } }
        /// <summary>
        /// PurchaseChargeItemCompleted and InvalidAddCost each read one row.
        /// </summary>
        public string PurchaseChargeItemCompleted { get { return _terms["PurchaseChargeItemCompleted"]; } }
        public string InvalidAddCost { get { return _terms["InvalidAddCost"]; } }

        // ソート
        public string CardTroopCount { get { return _terms["CardTroopCount"]; } }
        /// <summary>
        /// NumberOfCards differs from NumberOFCards above only by case, so it reads a different
        /// row.
        /// </summary>
        public string NumberOfCards { get { return _terms["NumberOfCards"]; } }
        /// <summary>
        /// NumberOfPage and NotSoldItem are independent keys, empty until loaded.
        /// </summary>
        public string NumberOfPage { get { return _terms["NumberOfPage"]; } }
        public string NotSoldItem { get { return _terms["NotSoldItem"]; } }

        // ソート用語
        public string SortOrderDialogText { get { return _terms["SortOrderDialogText"]; } }
        /// <summary>
        /// The sort texts in this block are individual keys. Up and Down variants are separate
        /// rows, so an Up row never answers a Down read.
        /// </summary>
        public string SortOrderAscButtonText { get { return _terms["SortOrderAscButtonText"]; } }
        public string SortOrderRecommendText { get { return _terms["SortOrderRecommendText"]; } }
        public string SortOrderAcquisitionText { get { return _terms["SortOrderAcquisitionText"]; } }
        public string SortOrderElementText { get { return _terms["SortOrderElementText"]; } }
        /// <summary>
        /// Example: a definition with only the SortOrderRarityTextUp row makes
        /// SortOrderRarityTextDown return an empty string.
        /// </summary>
        public string SortOrderRarityTextUp { get { return _terms["SortOrderRarityTextUp"]; } }
        public string SortOrderRarityTextDown { get { return _terms["SortOrderRarityTextDown"]; } }
        public string SortOrderUnionCountTextUp { get { return _terms["SortOrderUnionCountTextUp"]; } }
        public string SortOrderUnionCountTextDown { get { return _terms["SortOrderUnionCountTextDown"]; } }
        public string SortOrderCostTextUp { get { return _terms["SortOrderCostTextUp"]; } }
        public string SortOrderCostTextDown { get { return _terms["SortOrderCostTextDown"]; } }
        public string SortOrderTroopCountTextUp { get { return _terms["SortOrderTroopCountTextUp"]; } }
        public string SortOrderTroopCountTextDown { get { return _terms["SortOrderTroopCountTextDown"]; } }
        /// <summary>
        /// The OfOriginal variants are further distinct keys. Each statistic has up to four sort
        /// rows: Up, Down, OfOriginalUp and OfOriginalDown.
        /// </summary>
        public string SortOrderCombatPowerTextUp { get { return _terms["SortOrderCombatPowerTextUp"]; } }
        public string SortOrderCombatPowerTextDown { get { return _terms["SortOrderCombatPowerTextDown"]; } }
        public string SortOrderCombatPowerOfOriginalTextUp { get { return _terms["SortOrderCombatPowerOfOriginalTextUp"]; } }
        public string SortOrderCombatPowerOfOriginalTextDown { get { return _terms["SortOrderCombatPowerOfOriginalTextDown"]; } }
        public string SortOrderAttackTextUp { get { return _terms["SortOrderAttackTextUp"]; } }
        public string SortOrderAttackTextDown { get { return _terms["SortOrderAttackTextDown"]; } }
        public string SortOrderAttackOfOriginalTextUp { get { return _terms["SortOrderAttackOfOriginalTextUp"]; } }
        public string SortOrderAttackOfOriginalTextDown { get { return _terms["SortOrderAttackOfOriginalTextDown"]; } }
        public string SortOrderMoveTextUp { get { return _terms["SortOrderMoveTextUp"]; } }
        public string SortOrderMoveTextDown { get { return _terms["SortOrderMoveTextDown"]; } }
        public string SortOrderMoveOfOriginalTextUp { get { return _terms["SortOrderMoveOfOriginalTextUp"]; } }
        public string SortOrderMoveOfOriginalTextDown { get { return _terms["SortOrderMoveOfOriginalTextDown"]; } }
        /// <summary>
        /// The destroy sort keys omit the "Text" segment used by most keys above, and the lookup
        /// needs them exactly as written.
        /// </summary>
        public string SortOrderDestroyUp { get { return _terms["SortOrderDestroyUp"]; } }
        public string SortOrderDestroyDown { get { return _terms["SortOrderDestroyDown"]; } }
        public string SortOrderDestroyOfOriginalUp { get { return _terms["SortOrderDestroyOfOriginalUp"]; } }
        public string SortOrderDestroyOfOriginalDown { get { return _terms["SortOrderDestroyOfOriginalDown"]; } }
        public string SortOrderMoraleUp { get { return _terms["SortOrderMoraleUp"]; } }
        public string SortOrderMoraleDown { get { return _terms["SortOrderMoraleDown"]; } }
        /// <summary>
        /// The skill-id and ability-rank sort keys appear in a different Up and Down order from the
        /// others. Their order here has no effect, since each property reads its own key.
        /// </summary>
        public string SortOrderSkillIdUp { get { return _terms["SortOrderSkillIdUp"]; } }
        public string SortOrderAbilityRankDown { get { return _terms["SortOrderAbilityRankDown"]; } }
        public string SortOrderAbilityRankUp { get { return _terms["SortOrderAbilityRankUp"]; } }
        public string SortOrderSkillIdDown { get { return _terms["SortOrderSkillIdDown"]; } }
        /// <summary>
        /// The element-resistance sort keys are a pair of separate rows, like the other Up and Down
        /// pairs.
        /// </summary>
        public string SortOrderElementResistanceUp { get { return _terms["SortOrderElementResistanceUp"]; } }
        public string SortOrderElementResistanceDown { get { return _terms["SortOrderElementResistanceDown"]; } }
        /// <summary>
        /// The three DragHere texts are separate rows for base, material and general card targets.
        /// </summary>
        public string DragHereToBaseCard { get { return _terms["DragHereToBaseCard"]; } }
        public string DragHereToMaterialCard { get { return _terms["DragHereToMaterialCard"]; } }
        public string DragHereToCard { get { return _terms["DragHereToCard"]; } }

        // ソート補完メッセージ
        public string SortTargetNotFound { get { return _terms["SortTargetNotFound"]; } }
        /// <summary>
        /// SortTargetNotFound and WarningHighAbilityRankInMaterialCard are independent rows in the
        /// sort helper group.
        /// </summary>
        public string WarningHighAbilityRankInMaterialCard { get { return _terms["WarningHighAbilityRankInMaterialCard"]; } }

        // 合成結果
        public string UnionComplete { get { return _terms["UnionComplete"]; } }
        /// <summary>
        /// DeletedMaterialCardsAfterUnion is separate from GonnaDeletedAfterUnion below; each reads
        /// its own row.
        /// </summary>
        public string DeletedMaterialCardsAfterUnion { get { return _terms["DeletedMaterialCardsAfterUnion"]; } }

        //残り1枚のカードを合成しようとした際の警告文    
        public string UnionSetCardWarningMessage { get { return _terms["UnionSetCardWarningMessage"]; } }
        // 合成結果
        public string CommonUnionResultParameterUP { get { return _terms["CommonUnionResultParameterUP"]; } }

        // 削除予定のカード表示
        public string GonnaDeletedAfterUnion { get { return _terms["GonnaDeletedAfterUnion"]; } }
        // カードの能力UPのための合成
        public string WannaUnionFollowingCard { get { return _terms["WannaUnionFollowingCard"]; } }
        // スキルゲットのための合成
        public string WannaSkillFromUnionFollowingCard { get { return _terms["WannaSkillFromUnionFollowingCard"]; } }
        /// <summary>
        /// GetSkill reads a short row of its own, separate from the skill-union texts around it.
        /// </summary>
        public string GetSkill { get { return _terms["GetSkill"]; } }
        // スキル合成確率
        public string SkillUnionSuccessRate { get { return _terms["SkillUnionSuccessRate"]; } }

        // ロック表記
        public string LockedCard { get { return _terms["LockedCard"]; } }
        /// <summary>
        /// LockedCard and UnlockedCard are a pair of separate keys. Neither one is derived by
        /// negating the other.
        /// </summary>
        public string UnlockedCard { get { return _terms["UnlockedCard"]; } }

        //Deckに設定されたカード（合成or売却対象として選択された時の警告文）
        public string NotDeckSetMessage { get { return _terms["NotDeckSetMessage"]; } }

        // ベースカードカード未設定の警告文
        public string NotBaseCardSetMessage { get { return _terms["NotBaseCardSetMessage"]; } }



        // スキル操作用語
        public string SkillOperateTitle { get { return _terms["SkillOperateTitle"]; } }
        /// "スキルストック(封印)" 
        public string SkillOperate { get { return _terms["SkillOperate"]; } }

        /// <summary>
        /// SkillStock and its two heading keys are three rows. StockNum and SkillStockNotice follow
        /// the same pattern.
        /// </summary>
        public string SkillStock { get { return _terms["SkillStock"]; } }
        public string SkillStockCardHeading { get { return _terms["SkillStockCardHeading"]; } }
        public string SkillStockSkillHeading { get { return _terms["SkillStockSkillHeading"]; } }
        public string StockNum { get { return _terms["StockNum"]; } }
        public string SkillStockNotice { get { return _terms["SkillStockNotice"]; } }

        /// <summary>
        /// SkillStockUnionAdd and SkillStockCannotSelect each read one row and are empty when
        /// absent.
        /// </summary>
        public string SkillStockUnionAdd { get { return _terms["SkillStockUnionAdd"]; } }
        public string SkillStockCannotSelect { get { return _terms["SkillStockCannotSelect"]; } }

        /// <summary>
        /// SkillStockUnionAddSelect is a longer, separate key from SkillStockUnionAdd two lines up.
        /// </summary>
        public string SkillStockUnionAddSelect { get { return _terms["SkillStockUnionAddSelect"]; } }

        /// <summary>
        /// SkillsInStock and NoSkillsInStock are distinct rows. Which one to show is not decided in
        /// this class.
        /// </summary>
        public string SkillsInStock { get { return _terms["SkillsInStock"]; } }
        public string NoSkillsInStock { get { return _terms["NoSkillsInStock"]; } }

        /// <summary>
        /// The explanation and confirm-dialog texts in this block may hold several lines, written
        /// on one row with backslash-n.
        /// </summary>
        public string SkillStockExplanation { get { return _terms["SkillStockExplanation"]; } }
        public string SkillStockListTitle { get { return _terms["SkillStockListTitle"]; } }
        public string SkillStockConfirmDialogExplanation { get { return _terms["SkillStockConfirmDialogExplanation"]; } }
        public string SkillStockConfirmDialogOtherInfo { get { return _terms["SkillStockConfirmDialogOtherInfo"]; } }

        /// <summary>
        /// SkillStockConfirmFeedback reads one row.
        /// </summary>
        public string SkillStockConfirmFeedback { get { return _terms["SkillStockConfirmFeedback"]; } }

        public string Attack { get { return _terms["Attack"]; } } // 攻撃



        /// <summary>
        /// NeedDispatchMana is a standalone key, read exactly as spelled.
        /// </summary>
        public string NeedDispatchMana { get { return _terms["NeedDispatchMana"]; } }
        // 派兵詳細
        public string ArrivalDispatchTime { get { return _terms["ArrivalDispatchTime"]; } }
        /// <summary>
        /// The unit total labels in this block are separate keys. This class holds no unit data and
        /// computes no totals.
        /// </summary>
        public string UnitMoveSpeed { get { return _terms["UnitMoveSpeed"]; } }
        public string UnitTotalAttack { get { return _terms["UnitTotalAttack"]; } }
        public string UnitTotalDefense { get { return _terms["UnitTotalDefense"]; } }
        public string UnitTotalDestroy { get { return _terms["UnitTotalDestroy"]; } }
        public string UnitTotalMagic { get { return _terms["UnitTotalMagic"]; } }
        public string UnitTotalTroopCount { get { return _terms["UnitTotalTroopCount"]; } }
        public string Return { get { return _terms["Return"]; } }
        /// <summary>
        /// DispatchCheckFame and HaveNotLaboratory each read one row.
        /// </summary>
        public string DispatchCheckFame { get { return _terms["DispatchCheckFame"]; } }
        public string HaveNotLaboratory { get { return _terms["HaveNotLaboratory"]; } }
        /// <summary>
        /// ThisUnitInsufficientMorale and DeckCharacterUnderThree are independent keys. The word
        /// Three is part of the key text, not a value.
        /// </summary>
        public string ThisUnitInsufficientMorale { get { return _terms["ThisUnitInsufficientMorale"]; } }
        public string DeckCharacterUnderThree { get { return _terms["DeckCharacterUnderThree"]; } }
        /// <summary>
        /// Dispatch and DispatchPossible are distinct keys. The DispatchImpossible texts below are
        /// a further set, one row per reason.
        /// </summary>
        public string Dispatch { get { return _terms["Dispatch"]; } }
        public string DispatchPossible { get { return _terms["DispatchPossible"]; } }
        /// <summary>
        /// Each DispatchImpossible reason is its own key. Nothing here chooses a reason; the caller
        /// picks which property to read.
        /// </summary>
        public string DispatchImpossibleAllianceVillage { get { return _terms["DispatchImpossibleAllianceVillage"]; } }
        public string DispatchImpossibleProtect { get { return _terms["DispatchImpossibleProtect"]; } }
        public string DispatchImpossibleHoliday { get { return _terms["DispatchImpossibleHoliday"]; } }
        public string DispatchImpossibleBeginner { get { return _terms["DispatchImpossibleBeginner"]; } }
        public string DispatchImpossibleNonAggression { get { return _terms["DispatchImpossibleNonAggression"]; } }
        public string DispatchImpossibleAdjoin { get { return _terms["DispatchImpossibleAdjoin"]; } }
        /// <summary>
        /// The four Fall variants differ in the word before Fall, and each must appear as its own
        /// row.
        /// </summary>
        public string DispatchImpossibleEnemyUserFall { get { return _terms["DispatchImpossibleEnemyUserFall"]; } }
        public string DispatchImpossibleEnemyAllianceFall { get { return _terms["DispatchImpossibleEnemyAllianceFall"]; } }
        public string DispatchImpossibleMyUserFall { get { return _terms["DispatchImpossibleMyUserFall"]; } }
        public string DispatchImpossibleAllianceFall { get { return _terms["DispatchImpossibleAllianceFall"]; } }
        /// <summary>
        /// TroopsIsDispatching and TroopsIsReturning are separate keys, as is ReturnTroopsNow.
        /// </summary>
        public string TroopsIsDispatching { get { return _terms["TroopsIsDispatching"]; } }
        public string TroopsIsReturning { get { return _terms["TroopsIsReturning"]; } }
        public string ReturnTroopsNow { get { return _terms["ReturnTroopsNow"]; } }
        /// <summary>
        /// SortieConfirmation and SortieContinueConfirmation are two rows; the Continue variant has
        /// no fallback.
        /// </summary>
        public string SortieConfirmation { get { return _terms["SortieConfirmation"]; } }
        public string SortieContinueConfirmation { get { return _terms["SortieContinueConfirmation"]; } }
        /// <summary>
        /// The troop and unit labels from here on each read one key.
        /// </summary>
        public string TroopsUnit { get { return _terms["TroopsUnit"]; } }
        public string UnitSwitching { get { return _terms["UnitSwitching"]; } }
        public string DispatchTroopsStatus { get { return _terms["DispatchTroopsStatus"]; } }
        public string DispatchTarget { get { return _terms["DispatchTarget"]; } }
        /// <summary>
        /// CannotSetDeckDuetoDispatchOrProduction is spelled with a lowercase "t" in Dueto, and the
        /// row must match that case.
        /// </summary>
        public string CannotSetDeckDuetoDispatchOrProduction { get { return _terms["CannotSetDeckDuetoDispatchOrProduction"]; } }
        public string AssignedTroops { get { return _terms["AssignedTroops"]; } }
        public string UnorganizedTroops { get { return _terms["UnorganizedTroops"]; } }
        public string UnitEdit { get { return _terms["UnitEdit"]; } }
        public string Servant { get { return _terms["Servant"]; } }
        /// <summary>
        /// EmptyUnit and DispatchOwnVillageWarning are independent rows.
        /// </summary>
        public string EmptyUnit { get { return _terms["EmptyUnit"]; } }
        public string DispatchOwnVillageWarning { get { return _terms["DispatchOwnVillageWarning"]; } }


        /// <summary>
        /// The same key is also read by CannotCancelHuntOnTimeLimit further down. Changing this
        /// row's value changes the text both properties return.
        /// </summary>
        public string CannotCancelDispatchOnTimeLimit { get { return _terms["CannotCancelDispatchOnTimeLimit"]; } }

        // スキル操作時エラーメッセージ
        public string OperateSkillErrorMessage { get { return _terms["OperateSkillErrorMessage"]; } }
        // スキル操作に必要なSP不足
        public string NotEnoughSPForDeleteSkill { get { return _terms["NotEnoughSPForDeleteSkill"]; } }

        // 生産兵関連
        public string BeginnerBoostLimitDate { get { return _terms["BeginnerBoostLimitDate"]; } }
        /// <summary>
        /// BeginnerBoostLimitDate and BeginnerBoostMessage each read one row. No date value is
        /// stored in this class.
        /// </summary>
        public string BeginnerBoostMessage { get { return _terms["BeginnerBoostMessage"]; } }
        /// <summary>
        /// Keys ending in Format are returned unchanged. Load does not look at any placeholders in
        /// them; apart from the backslash-n conversion, their text is stored exactly as written.
        /// </summary>
        public string BattleQueueToChatDateFormat { get { return _terms["BattleQueueToChatDateFormat"]; } }
        public string BattleQueueToChatMessageFormat { get { return _terms["BattleQueueToChatMessageFormat"]; } }

        // 派兵用語
        public string ProduceServant { get { return _terms["ProduceServant"]; } }
        /// <summary>
        /// CancelProduction and InProductionAmount are separate rows from ProduceServant.
        /// </summary>
        public string CancelProduction { get { return _terms["CancelProduction"]; } }
        public string InProductionAmount { get { return _terms["InProductionAmount"]; } }
        public string ProductionFinishTime { get { return _terms["ProductionFinishTime"]; } }
        /// <summary>
        /// CurrentServants, ProductionServants and TotalServants are three keys. This class adds no
        /// counts into them.
        /// </summary>
        public string CurrentServants { get { return _terms["CurrentServants"]; } }
        public string ProductionServants { get { return _terms["ProductionServants"]; } }
        public string TotalServants { get { return _terms["TotalServants"]; } }
        /// <summary>
        /// RequiredMana and CurrentMana each read their own row.
        /// </summary>
        public string RequiredMana { get { return _terms["RequiredMana"]; } }
        public string CurrentMana { get { return _terms["CurrentMana"]; } }
        /// <summary>
        /// The troop production messages in this block are separate keys. The Union, Sortie, plain
        /// and UnionQueue error variants each need their own row.
        /// </summary>
        public string TroopProductionCancelWarningMessage { get { return _terms["TroopProductionCancelWarningMessage"]; } }
        public string ProductionTime { get { return _terms["ProductionTime"]; } }
        public string TroopProducing { get { return _terms["TroopProducing"]; } }
        public string TroopProductUnionErrorMessage { get { return _terms["TroopProductUnionErrorMessage"]; } }
        public string TroopProductSortieErrorMessage { get { return _terms["TroopProductSortieErrorMessage"]; } }
        public string TroopProductErrorMessage { get { return _terms["TroopProductErrorMessage"]; } }
        public string TroopProductUnionQueueErrorMessage { get { return _terms["TroopProductUnionQueueErrorMessage"]; } }
        /// <summary>
        /// TroopCantProduct, TroopConfirm and TroopProductCancel are independent rows.
        /// </summary>
        public string TroopCantProduct { get { return _terms["TroopCantProduct"]; } }
        public string TroopConfirm { get { return _terms["TroopConfirm"]; } }
        public string TroopProductCancel { get { return _terms["TroopProductCancel"]; } }
        /// <summary>
        /// MaterialCardNotProductionMessage reads one row.
        /// </summary>
        public string MaterialCardNotProductionMessage { get { return _terms["MaterialCardNotProductionMessage"]; } }

        /// <summary>
        /// Map and CenterView are short keys matched exactly.
        /// </summary>
        public string Map { get { return _terms["Map"]; } }
        public string CenterView { get { return _terms["CenterView"]; } }
        /// <summary>
        /// The territory and village conversion texts come as action labels and confirmations, each
        /// with its own key.
        /// </summary>
        public string TerritoryToVillage { get { return _terms["TerritoryToVillage"]; } }
        public string VillageToTerritory { get { return _terms["VillageToTerritory"]; } }
        public string TerritoryToVillageConfirmation { get { return _terms["TerritoryToVillageConfirmation"]; } }
        /// <summary>
        /// LevelUpConfirmation and DestructionConfirmation are separate rows. LevelUpConfirmation
        /// is not the LevelUp key.
        /// </summary>
        public string LevelUpConfirmation { get { return _terms["LevelUpConfirmation"]; } }
        public string DestructionConfirmation { get { return _terms["DestructionConfirmation"]; } }
        /// <summary>
        /// ThisVillageControl and its confirmation are a pair of independent rows.
        /// </summary>
        public string ThisVillageControl { get { return _terms["ThisVillageControl"]; } }
        public string ThisVillageControlConfirmation { get { return _terms["ThisVillageControlConfirmation"]; } }
        public string VillageToTerritoryConfirmation { get { return _terms["VillageToTerritoryConfirmation"]; } }
        /// <summary>
        /// EmptyTile, TileRank and TileLevel are three keys, returned as stored.
        /// </summary>
        public string EmptyTile { get { return _terms["EmptyTile"]; } }
        public string TileRank { get { return _terms["TileRank"]; } }
        public string TileLevel { get { return _terms["TileLevel"]; } }
        /// <summary>
        /// IsMissingVillage, VillageLimit, ProductionResourceNum and EncounterMonster each read one
        /// row.
        /// </summary>
        public string IsMissingVillage { get { return _terms["IsMissingVillage"]; } }
        public string VillageLimit { get { return _terms["VillageLimit"]; } }
        public string ProductionResourceNum { get { return _terms["ProductionResourceNum"]; } }
        public string EncounterMonster { get { return _terms["EncounterMonster"]; } }

        /// <summary>
        /// EmptyTileName and EmptyTile above are different keys, so each needs a row.
        /// </summary>
        public string EmptyTileName { get { return _terms["EmptyTileName"]; } }
        public string TerritoryName { get { return _terms["TerritoryName"]; } }
        public string VillageName { get { return _terms["VillageName"]; } }
        /// <summary>
        /// BonusDefense and StayingPower are distinct keys. StayingPowerForVillage, earlier, is a
        /// separate row again.
        /// </summary>
        public string BonusDefense { get { return _terms["BonusDefense"]; } }
        public string StayingPower { get { return _terms["StayingPower"]; } }
        public string NPCFortRank { get { return _terms["NPCFortRank"]; } }
        /// <summary>
        /// MoveToInputAxisPoint and StandbyTroopsInTile each read their own row.
        /// </summary>
        public string MoveToInputAxisPoint { get { return _terms["MoveToInputAxisPoint"]; } }
        public string StandbyTroopsInTile { get { return _terms["StandbyTroopsInTile"]; } }
        /// <summary>
        /// The four During texts are separate keys, one for each ongoing operation.
        /// </summary>
        public string DuringLevelUp { get { return _terms["DuringLevelUp"]; } }
        public string DuringTerritoryToVillage { get { return _terms["DuringTerritoryToVillage"]; } }
        public string DuringVillageToTerritory { get { return _terms["DuringVillageToTerritory"]; } }
        public string DuringDestruction { get { return _terms["DuringDestruction"]; } }
        /// <summary>
        /// MapDetail, Owner and Alliance are independent rows.
        /// </summary>
        public string MapDetail { get { return _terms["MapDetail"]; } }
        public string Owner { get { return _terms["Owner"]; } }
        public string Alliance { get { return _terms["Alliance"]; } }
        public string EmptyPanelNum { get { return _terms["EmptyPanelNum"]; } }
        /// <summary>
        /// BefoerExpansion is spelled as written, and the definition row must use that exact key;
        /// AfterExpansion is a separate row.
        /// </summary>
        public string BefoerExpansion { get { return _terms["BefoerExpansion"]; } }
        public string AfterExpansion { get { return _terms["AfterExpansion"]; } }
        /// <summary>
        /// UsingResource and PossessionResource are two keys, returned as stored text.
        /// </summary>
        public string UsingResource { get { return _terms["UsingResource"]; } }
        public string PossessionResource { get { return _terms["PossessionResource"]; } }
        /// <summary>
        /// CurrentProduction and NextProduction each read one row, and no quantities are inserted.
        /// </summary>
        public string CurrentProduction { get { return _terms["CurrentProduction"]; } }
        public string NextProduction { get { return _terms["NextProduction"]; } }
        /// <summary>
        /// ReturnFame and ReturnFameMessage are separate rows.
        /// </summary>
        public string ReturnFame { get { return _terms["ReturnFame"]; } }
        public string ReturnFameMessage { get { return _terms["ReturnFameMessage"]; } }
        /// <summary>
        /// The remaining texts in this block each read one row and are empty before Load.
        /// </summary>
        public string VillageHasFacilityQueue { get { return _terms["VillageHasFacilityQueue"]; } }
        public string LackOfResourceMessage { get { return _terms["LackOfResourceMessage"]; } }
        public string EnemyRaid { get { return _terms["EnemyRaid"]; } }
        public string CancelBattleOrNot { get { return _terms["CancelBattleOrNot"]; } }

        /// <summary>
        /// The account selection texts and ErrorLoginToken are three independent keys.
        /// </summary>
        public string SelectLoginAccount { get { return _terms["SelectLoginAccount"]; } }
        public string SelectLoginSubMessage { get { return _terms["SelectLoginSubMessage"]; } }
        public string ErrorLoginToken { get { return _terms["ErrorLoginToken"]; } }

        /// <summary>
        /// OpenHistoryText and CloseHistoryText are two rows, not one text with a state.
        /// </summary>
        public string OpenHistoryText { get { return _terms["OpenHistoryText"]; } }
        public string CloseHistoryText { get { return _terms["CloseHistoryText"]; } }
        /// <summary>
        /// ClearUserLogCaution and ClearUserLogFinished each read their own row.
        /// </summary>
        public string ClearUserLogCaution { get { return _terms["ClearUserLogCaution"]; } }
        public string ClearUserLogFinished { get { return _terms["ClearUserLogFinished"]; } }

        /// <summary>
        /// SoundSettings and the three sound labels are separate keys. SE and BGM are uppercase and
        /// are matched exactly.
        /// </summary>
        public string SoundSettings { get { return _terms["SoundSettings"]; } }
        public string SE { get { return _terms["SE"]; } }
        public string BGM { get { return _terms["BGM"]; } }
        public string MasterSound { get { return _terms["MasterSound"]; } }
        /// <summary>
        /// DialogNotification reads one row.
        /// </summary>
        public string DialogNotification { get { return _terms["DialogNotification"]; } }

        /// <summary>
        /// ClearUserLog, GameInquire, Option and TakeActionClearUserLog are four keys.
        /// </summary>
        public string ClearUserLog { get { return _terms["ClearUserLog"]; } }
        public string GameInquire { get { return _terms["GameInquire"]; } }
        public string Option { get { return _terms["Option"]; } }
        public string TakeActionClearUserLog { get { return _terms["TakeActionClearUserLog"]; } }

        /// <summary>
        /// WorldPeriod, GameVersion and WorldName are stored texts. GameVersion returns whatever
        /// the definition holds for it.
        /// </summary>
        public string WorldPeriod { get { return _terms["WorldPeriod"]; } }
        public string GameVersion { get { return _terms["GameVersion"]; } }
        public string WorldName { get { return _terms["WorldName"]; } }
        /// <summary>
        /// WorldNameMaxLengthSample is returned as stored. This class applies no length rule to it.
        /// </summary>
        public string WorldNameMaxLengthSample { get { return _terms["WorldNameMaxLengthSample"]; } }

        /// <summary>
        /// The recommended-alliance texts each read their own row. The MemberCount and Comment
        /// variants are separate keys.
        /// </summary>
        public string RecommendedAlliance { get { return _terms["RecommendedAlliance"]; } }
        public string RecommendedAllianceMemberCount { get { return _terms["RecommendedAllianceMemberCount"]; } }
        public string RecommendedAllianceComment { get { return _terms["RecommendedAllianceComment"]; } }
        /// <summary>
        /// JoinRequestAll and JoinRequest differ by a suffix and are two rows. The confirmations
        /// below follow the same split.
        /// </summary>
        public string JoinRequestAll { get { return _terms["JoinRequestAll"]; } }
        public string JoinRequest { get { return _terms["JoinRequest"]; } }
        public string ConfirmJoinRequest { get { return _terms["ConfirmJoinRequest"]; } }
        public string ConfirmJoinRequestAll { get { return _terms["ConfirmJoinRequestAll"]; } }
        public string SentJoinRequest { get { return _terms["SentJoinRequest"]; } }
        /// <summary>
        /// RecommendedAllianceNotFound reads one row.
        /// </summary>
        public string RecommendedAllianceNotFound { get { return _terms["RecommendedAllianceNotFound"]; } }

        /// <summary>
        /// GuideAcceptDungeon, Dungeon and the hunt labels after them are independent keys.
        /// </summary>
        public string GuideAcceptDungeon { get { return _terms["GuideAcceptDungeon"]; } }
        public string Dungeon { get { return _terms["Dungeon"]; } }
        public string HuntBonus { get { return _terms["HuntBonus"]; } }
        public string HuntRate { get { return _terms["HuntRate"]; } }
        public string HuntingUnitCountLabel { get { return _terms["HuntingUnitCountLabel"]; } }

        /// <summary>
        /// The hunting texts in this block each map to one row, with no shared fallback.
        /// </summary>
        public string PleaseChooseHuntingTime { get { return _terms["PleaseChooseHuntingTime"]; } }
        public string CompleteReward { get { return _terms["CompleteReward"]; } }
        public string Hunt { get { return _terms["Hunt"]; } }
        public string TroopsIsHunting { get { return _terms["TroopsIsHunting"]; } }
        public string WantToHunt { get { return _terms["WantToHunt"]; } }
        public string HuntTime { get { return _terms["HuntTime"]; } }

        /// <summary>
        /// The four hunt refusal messages are separate keys.
        /// </summary>
        public string NotHaveEnoughMoraleToHunt { get { return _terms["NotHaveEnoughMoraleToHunt"]; } }
        public string InDispatchingCannotHunt { get { return _terms["InDispatchingCannotHunt"]; } }
        public string AlreadyInHunting { get { return _terms["AlreadyInHunting"]; } }
        public string HuntRateMaxWarning { get { return _terms["HuntRateMaxWarning"]; } }

        /// <summary>
        /// WantToCancelHunt reads its own row.
        /// </summary>
        public string WantToCancelHunt { get { return _terms["WantToCancelHunt"]; } }
        /// <summary>
        /// Unlike the properties around it, this one reads the key CannotCancelDispatchOnTimeLimit,
        /// not its own name. It always returns the same text as CannotCancelDispatchOnTimeLimit,
        /// and a definition row keyed CannotCancelHuntOnTimeLimit is stored but never read by this
        /// property.
        /// </summary>
        public string CannotCancelHuntOnTimeLimit { get { return _terms["CannotCancelDispatchOnTimeLimit"]; } }

        /// <summary>
        /// OtherUnitsAreHunting reads one row.
        /// </summary>
        public string OtherUnitsAreHunting { get { return _terms["OtherUnitsAreHunting"]; } }

        /// <summary>
        /// The dungeon report texts from here on are separate keys. Growth and
        /// DungeonGrowthDetailTitle are different rows.
        /// </summary>
        public string DungeonReportTitle { get { return _terms["DungeonReportTitle"]; } }
        public string DungeonCompletedMessage { get { return _terms["DungeonCompletedMessage"]; } }
        public string GoalReward { get { return _terms["GoalReward"]; } }
        public string HuntReward { get { return _terms["HuntReward"]; } }
        public string Growth { get { return _terms["Growth"]; } }
        public string DungeonGrowthDetailTitle { get { return _terms["DungeonGrowthDetailTitle"]; } }
        /// <summary>
        /// CombatPowerGrowthInDungeon is its own key, unrelated to CombatPower in lookup.
        /// </summary>
        public string CombatPowerGrowthInDungeon { get { return _terms["CombatPowerGrowthInDungeon"]; } }

        // ダンジョン時間短縮
        public string InsufficientRemainingTimeReduceDungeonTimeNotUse { get { return _terms["InsufficientRemainingTimeReduceDungeonTimeNotUse"]; } }
        /// <summary>
        /// The dungeon time-reduction texts in this block each read one row. The QueueState and
        /// IneffectiveQueueState variants are distinct.
        /// </summary>
        public string ReduceDungeonTimeConfirmMessage { get { return _terms["ReduceDungeonTimeConfirmMessage"]; } }
        public string HuntingDungeon { get { return _terms["HuntingDungeon"]; } }
        public string ReduceDungeonTimeSuccessMessage { get { return _terms["ReduceDungeonTimeSuccessMessage"]; } }
        public string ReduceDungeonTimeQueueState { get { return _terms["ReduceDungeonTimeQueueState"]; } }
        public string ReduceDungeonTimeIneffectiveQueueState { get { return _terms["ReduceDungeonTimeIneffectiveQueueState"]; } }
        /// <summary>
        /// ReduceDungeonTimeWarningMessage reads one row.
        /// </summary>
        public string ReduceDungeonTimeWarningMessage { get { return _terms["ReduceDungeonTimeWarningMessage"]; } }

        // DUEL関係
        public string InDuelEntry { get { return _terms["InDuelEntry"]; } }
        /// <summary>
        /// NonDuelEntry, NextDuel and DuelRankPoint are independent keys.
        /// </summary>
        public string NonDuelEntry { get { return _terms["NonDuelEntry"]; } }
        public string NextDuel { get { return _terms["NextDuel"]; } }
        public string DuelRankPoint { get { return _terms["DuelRankPoint"]; } }
        public string DuelResult { get { return _terms["DuelResult"]; } }
        /// <summary>
        /// TotalWinLoseFormat and WinLoseFormat are two Format rows. Both are returned exactly as
        /// stored, with any placeholder text untouched.
        /// </summary>
        public string TotalWinLoseFormat { get { return _terms["TotalWinLoseFormat"]; } }
        public string WinLoseFormat { get { return _terms["WinLoseFormat"]; } }
        /// <summary>
        /// DuelWiningRate is spelled as written, and its row key must match exactly.
        /// </summary>
        public string DuelWiningRate { get { return _terms["DuelWiningRate"]; } }
        public string DuelRanking { get { return _terms["DuelRanking"]; } }
        public string DuelRankOrder { get { return _terms["DuelRankOrder"]; } }

        /// <summary>
        /// The duel menu labels in this block each read one row.
        /// </summary>
        public string DuelPlayTable { get { return _terms["DuelPlayTable"]; } }
        public string DuelDeckEdit { get { return _terms["DuelDeckEdit"]; } }
        public string DuelDeckEntry { get { return _terms["DuelDeckEntry"]; } }
        public string DuelHistory { get { return _terms["DuelHistory"]; } }
        public string DuelHelp { get { return _terms["DuelHelp"]; } }
        public string DuelMaxRankReward { get { return _terms["DuelMaxRankReward"]; } }

        /// <summary>
        /// The two tap-the-screen texts are separate keys, and DuelDetailLog is a third.
        /// </summary>
        public string TapTheScreenToSkip { get { return _terms["TapTheScreenToSkip"]; } }
        public string TapTheScreenToSeeNext { get { return _terms["TapTheScreenToSeeNext"]; } }
        public string DuelDetailLog { get { return _terms["DuelDetailLog"]; } }

        /// <summary>
        /// ReceivePresent and the two rank-up reward texts each read their own row.
        /// </summary>
        public string ReceivePresent { get { return _terms["ReceivePresent"]; } }
        public string DuelRankUpRewards { get { return _terms["DuelRankUpRewards"]; } }
        public string DuelRankUpRewardsMessage { get { return _terms["DuelRankUpRewardsMessage"]; } }

        /// <summary>
        /// DuelCancelButton and DuelEntryButton are a pair of independent keys.
        /// </summary>
        public string DuelCancelButton { get { return _terms["DuelCancelButton"]; } }
        public string DuelEntryButton { get { return _terms["DuelEntryButton"]; } }

        /// <summary>
        /// The league duel texts in this block are separate rows. DuelRoundFormat, at the end of
        /// the block, is another unchanged Format text.
        /// </summary>
        public string LeagueDuel { get { return _terms["LeagueDuel"]; } }
        public string LeaguePeriod { get { return _terms["LeaguePeriod"]; } }
        public string LeagueDuelDontEntered { get { return _terms["LeagueDuelDontEntered"]; } }
        public string RemainingDuelCount { get { return _terms["RemainingDuelCount"]; } }
        public string TeamRank { get { return _terms["TeamRank"]; } }
        public string EntryDuelDeck { get { return _terms["EntryDuelDeck"]; } }
        public string FinalResult { get { return _terms["FinalResult"]; } }
        public string LeagueDuelReward { get { return _terms["LeagueDuelReward"]; } }
        public string DuelRoundFormat { get { return _terms["DuelRoundFormat"]; } }

        /// <summary>
        /// DuelReturnWarningDialogMessage reads one row.
        /// </summary>
        public string DuelReturnWarningDialogMessage { get { return _terms["DuelReturnWarningDialogMessage"]; } }

        /// <summary>
        /// The duel dialog and error messages in this block each map to a single key.
        /// </summary>
        public string DuelCancelDialogMessage { get { return _terms["DuelCancelDialogMessage"]; } }
        public string DuelCancelDialogCompleteMessage { get { return _terms["DuelCancelDialogCompleteMessage"]; } }
        public string DuelNotDissolveMessage { get { return _terms["DuelNotDissolveMessage"]; } }
        public string DuelEntryDialogMessage { get { return _terms["DuelEntryDialogMessage"]; } }
        public string DuelEntryChangeCardDialogMessage { get { return _terms["DuelEntryChangeCardDialogMessage"]; } }
        public string DuelCardCostOverMessage { get { return _terms["DuelCardCostOverMessage"]; } }
        public string DuelCardUnsetErrorMessage { get { return _terms["DuelCardUnsetErrorMessage"]; } }
        public string DuelCardNotFullMessage { get { return _terms["DuelCardNotFullMessage"]; } }
        public string DuelSellCardErrorMessage { get { return _terms["DuelSellCardErrorMessage"]; } }
        public string DuelUnionCardErrorMessage { get { return _terms["DuelUnionCardErrorMessage"]; } }

        /// <summary>
        /// DuelConfirmCloseAllReport reads one row.
        /// </summary>
        public string DuelConfirmCloseAllReport { get { return _terms["DuelConfirmCloseAllReport"]; } }

        /// <summary>
        /// The 27 rank keys DuelRank001 to DuelRank027 use three-digit, zero-padded numbers, and no
        /// lookup by number exists here. A rank text beyond 027 is reachable only through the
        /// string indexer, for example with the key DuelRank028, unless a property is added.
        /// </summary>
        public string DuelRank001 { get { return _terms["DuelRank001"]; } }
        public string DuelRank002 { get { return _terms["DuelRank002"]; } }
        public string DuelRank003 { get { return _terms["DuelRank003"]; } }
        public string DuelRank004 { get { return _terms["DuelRank004"]; } }
        public string DuelRank005 { get { return _terms["DuelRank005"]; } }
        public string DuelRank006 { get { return _terms["DuelRank006"]; } }
        public string DuelRank007 { get { return _terms["DuelRank007"]; } }
        public string DuelRank008 { get { return _terms["DuelRank008"]; } }
        public string DuelRank009 { get { return _terms["DuelRank009"]; } }
        public string DuelRank010 { get { return _terms["DuelRank010"]; } }
        public string DuelRank011 { get { return _terms["DuelRank011"]; } }
        public string DuelRank012 { get { return _terms["DuelRank012"]; } }
        public string DuelRank013 { get { return _terms["DuelRank013"]; } }
        public string DuelRank014 { get { return _terms["DuelRank014"]; } }
        public string DuelRank015 { get { return _terms["DuelRank015"]; } }
        public string DuelRank016 { get { return _terms["DuelRank016"]; } }
        public string DuelRank017 { get { return _terms["DuelRank017"]; } }
        public string DuelRank018 { get { return _terms["DuelRank018"]; } }
        public string DuelRank019 { get { return _terms["DuelRank019"]; } }
        public string DuelRank020 { get { return _terms["DuelRank020"]; } }
        public string DuelRank021 { get { return _terms["DuelRank021"]; } }
        public string DuelRank022 { get { return _terms["DuelRank022"]; } }
        public string DuelRank023 { get { return _terms["DuelRank023"]; } }
        public string DuelRank024 { get { return _terms["DuelRank024"]; } }
        public string DuelRank025 { get { return _terms["DuelRank025"]; } }
        public string DuelRank026 { get { return _terms["DuelRank026"]; } }
        /// <summary>
        /// DuelRank027 is the last numbered rank key with a property.
        /// </summary>
        public string DuelRank027 { get { return _terms["DuelRank027"]; } }

        /// <summary>
        /// KP, SP and CP are short uppercase keys matched exactly.
        /// </summary>
        public string KP { get { return _terms["KP"]; } }
        public string SP { get { return _terms["SP"]; } }
        public string CP { get { return _terms["CP"]; } }

        //chargedItem
        public string TicketOfChampion { get { return _terms["TicketOfChampion"]; } }
        /// <summary>
        /// The three ticket keys are independent rows.
        /// </summary>
        public string TicketOfHero { get { return _terms["TicketOfHero"]; } }
        public string TicketOfKnight { get { return _terms["TicketOfKnight"]; } }
        /// <summary>
        /// Buy and Transfer each read one row.
        /// </summary>
        public string Buy { get { return _terms["Buy"]; } }
        public string Transfer { get { return _terms["Transfer"]; } }

        /// <summary>
        /// PurchaseCP and SoldOutChargeItem are separate keys. LackOfCP is a third, distinct from
        /// NotEnoughCPWannaBuyCP below.
        /// </summary>
        public string PurchaseCP { get { return _terms["PurchaseCP"]; } }
        public string SoldOutChargeItem { get { return _terms["SoldOutChargeItem"]; } }
        public string LackOfCP { get { return _terms["LackOfCP"]; } }
        /// <summary>
        /// The facility queue texts here are two rows.
        /// </summary>
        public string FacilityQueueAllExecutionConfirmation { get { return _terms["FacilityQueueAllExecutionConfirmation"]; } }
        public string WaitReloadFacilityQueue { get { return _terms["WaitReloadFacilityQueue"]; } }
        /// <summary>
        /// NotComeBackCP and CancelBuildNotComeBackCP share a suffix but are different keys.
        /// </summary>
        public string NotComeBackCP { get { return _terms["NotComeBackCP"]; } }
        public string CancelBuildNotComeBackCP { get { return _terms["CancelBuildNotComeBackCP"]; } }

        /// <summary>
        /// AlreadyChargeCP reads one row.
        /// </summary>
        public string AlreadyChargeCP { get { return _terms["AlreadyChargeCP"]; } }
        /// <summary>
        /// Reinforce and its status texts each read their own row. The ReinforceImpossible reasons
        /// are separate keys.
        /// </summary>
        public string Reinforce { get { return _terms["Reinforce"]; } }
        public string ReinforcePossible { get { return _terms["ReinforcePossible"]; } }
        public string ReinforceImpossibleVacant { get { return _terms["ReinforceImpossibleVacant"]; } }
        public string ReinforceImpossibleAlliance { get { return _terms["ReinforceImpossibleAlliance"]; } }
        public string ReinforceImpossibleLimit { get { return _terms["ReinforceImpossibleLimit"]; } }
        /// <summary>
        /// ReinforceTroopsIsDispatching and ReinforceTroopsWaiting are two rows.
        /// </summary>
        public string ReinforceTroopsIsDispatching { get { return _terms["ReinforceTroopsIsDispatching"]; } }
        public string ReinforceTroopsWaiting { get { return _terms["ReinforceTroopsWaiting"]; } }

        /// <summary>
        /// The underscores are part of the key, so the row must be keyed exactly
        /// Not_Exist_ResourceInfo.
        /// </summary>
        public string Not_Exist_ResourceInfo { get { return _terms["Not_Exist_ResourceInfo"]; } }

        /// <summary>
        /// SelectCPMessage and CPPurchaseMessage are independent rows.
        /// </summary>
        public string SelectCPMessage { get { return _terms["SelectCPMessage"]; } }
        public string CPPurchaseMessage { get { return _terms["CPPurchaseMessage"]; } }

        /// <summary>
        /// The key is read exactly as written, including its internal capitals.
        /// </summary>
        public string SollerenSmartictRegisterRequest { get { return _terms["SollerenSmartictRegisterRequest"]; } }

        /// <summary>
        /// The texts in this block each map to one row. The two notification keys differ only by
        /// the Message suffix.
        /// </summary>
        public string RestartNotCompleteChargeCP { get { return _terms["RestartNotCompleteChargeCP"]; } }
        public string NonSupportModelsNotification { get { return _terms["NonSupportModelsNotification"]; } }
        public string NonSupportModelsNotificationMessage { get { return _terms["NonSupportModelsNotificationMessage"]; } }
        /// <summary>
        /// CPPurchaseNotes, CPWarningMessage and CPNoRefundMessage are three separate rows, and
        /// each may span several lines through backslash-n.
        /// </summary>
        public string CPPurchaseNotes { get { return _terms["CPPurchaseNotes"]; } }
        public string CPWarningMessage { get { return _terms["CPWarningMessage"]; } }
        public string CPNoRefundMessage { get { return _terms["CPNoRefundMessage"]; } }
        /// <summary>
        /// ProductIdCouldNotBeRetrievedMessage reads one row.
        /// </summary>
        public string ProductIdCouldNotBeRetrievedMessage { get { return _terms["ProductIdCouldNotBeRetrievedMessage"]; } }

        /// <summary>
        /// Purchase, CannotPurchase, ShopMessage, ExtendDays and Shop are five independent keys.
        /// </summary>
        public string Purchase { get { return _terms["Purchase"]; } }
        public string CannotPurchase { get { return _terms["CannotPurchase"]; } }
        public string ShopMessage { get { return _terms["ShopMessage"]; } }
        public string ExtendDays { get { return _terms["ExtendDays"]; } }
        public string Shop { get { return _terms["Shop"]; } }

        /// <summary>
        /// CannotRefundCP reads its own row, separate from CPNoRefundMessage above.
        /// </summary>
        public string CannotRefundCP { get { return _terms["CannotRefundCP"]; } }
        /// <summary>
        /// NotAvaliableForSale is spelled as written, and the InChargeCp variant on the next line
        /// uses a lowercase "p" that the row must match.
        /// </summary>
        public string NotAvaliableForSale { get { return _terms["NotAvaliableForSale"]; } }
        public string NotAvaliableForSaleInChargeCp { get { return _terms["NotAvaliableForSaleInChargeCp"]; } }

        /// <summary>
        /// CPBackAferWorldEndMessage is spelled as written, and its row must use the same key.
        /// </summary>
        public string CPBackAferWorldEndMessage { get { return _terms["CPBackAferWorldEndMessage"]; } }
        /// <summary>
        /// The remaining purchase texts in this block are separate rows. CurrentCPAndNecessaryCP is
        /// not built from CurrentCP and NecessaryCP.
        /// </summary>
        public string CannotPurchaseExtendValidDays { get { return _terms["CannotPurchaseExtendValidDays"]; } }
        public string CurrentCPAndNecessaryCP { get { return _terms["CurrentCPAndNecessaryCP"]; } }
        public string NotEnoughCPWannaBuyCP { get { return _terms["NotEnoughCPWannaBuyCP"]; } }
        /// <summary>
        /// CannotBuyMoreThanThis reads one row.
        /// </summary>
        public string CannotBuyMoreThanThis { get { return _terms["CannotBuyMoreThanThis"]; } }

        /// <summary>
        /// TroopProductionInputAmountMessage reads one row.
        /// </summary>
        public string TroopProductionInputAmountMessage { get { return _terms["TroopProductionInputAmountMessage"]; } }
        // 兵士移動用語
        public string TroopDispatchLocationMessage { get { return _terms["TroopDispatchLocationMessage"]; } }
        /// <summary>
        /// The higher-rank and non-adjacent dispatch messages are separate keys.
        /// </summary>
        public string TroopDispatchHigherRankMessage { get { return _terms["TroopDispatchHigherRankMessage"]; } }
        public string TroopDispatchNonAdjacentMessage { get { return _terms["TroopDispatchNonAdjacentMessage"]; } }

        /// <summary>
        /// The guide messages from here on come in SelectPanel and WaitingQueue pairs, and each
        /// half is its own key.
        /// </summary>
        public string FieldEstablishingSelectPanelMessage { get { return _terms["FieldEstablishingSelectPanelMessage"]; } }
        public string FieldEstablishingWaitingQueueMessage { get { return _terms["FieldEstablishingWaitingQueueMessage"]; } }
        public string FieldLevelUpSelectPanelMessage { get { return _terms["FieldLevelUpSelectPanelMessage"]; } }
        public string FieldLevelUpWaitingQueueMessage { get { return _terms["FieldLevelUpWaitingQueueMessage"]; } }
        /// <summary>
        /// The "To3" and "To2" parts are literal pieces of the key names. Numbers like these are
        /// not parameters, and no other level has a property.
        /// </summary>
        public string FieldLevelUpTo3SelectPanelMessage { get { return _terms["FieldLevelUpTo3SelectPanelMessage"]; } }
        public string FieldLevelUpTo3WaitingQueueMessage { get { return _terms["FieldLevelUpTo3WaitingQueueMessage"]; } }
        public string StorehouseEstablishingSelectPanelMessage { get { return _terms["StorehouseEstablishingSelectPanelMessage"]; } }
        public string StorehouseEstablishingWaitingQueueMessage { get { return _terms["StorehouseEstablishingWaitingQueueMessage"]; } }
        public string StorehouseLevelUpTo2SelectPanelMessage { get { return _terms["StorehouseLevelUpTo2SelectPanelMessage"]; } }
        public string StorehouseLevelUpTo2WaitingQueueMessage { get { return _terms["StorehouseLevelUpTo2WaitingQueueMessage"]; } }
        public string ManaTreeEstablishingSelectPanelMessage { get { return _terms["ManaTreeEstablishingSelectPanelMessage"]; } }
        public string ManaTreeEstablishingWaitingQueueMessage { get { return _terms["ManaTreeEstablishingWaitingQueueMessage"]; } }
        public string ManaTreeLevelUpTo2SelectPanelMessage { get { return _terms["ManaTreeLevelUpTo2SelectPanelMessage"]; } }
        public string ManaTreeLevelUpTo2WaitingQueueMessage { get { return _terms["ManaTreeLevelUpTo2WaitingQueueMessage"]; } }
        /// <summary>
        /// CastleLevelUpTo2 reads its own pair of rows.
        /// </summary>
        public string CastleLevelUpTo2SelectPanelMessage { get { return _terms["CastleLevelUpTo2SelectPanelMessage"]; } }
        public string CastleLevelUpTo2WaitingQueueMessage { get { return _terms["CastleLevelUpTo2WaitingQueueMessage"]; } }
        /// <summary>
        /// The OfSecond field messages are further separate keys.
        /// </summary>
        public string FieldEstablishingOfSecondSelectPanelMessage { get { return _terms["FieldEstablishingOfSecondSelectPanelMessage"]; } }
        public string FieldEstablishingOfSecondWaitingQueueMessage { get { return _terms["FieldEstablishingOfSecondWaitingQueueMessage"]; } }
        /// <summary>
        /// SetupUnitMessage reads one row.
        /// </summary>
        public string SetupUnitMessage { get { return _terms["SetupUnitMessage"]; } }

        //キークエスト受領メッセージ
        public string KeyQuestGoddessAchieveMessage { get { return _terms["KeyQuestGoddessAchieveMessage"]; } }
        /// <summary>
        /// The key quest texts each read their own row. KeyQuestAchieveMessage is separate from the
        /// Goddess variant above it.
        /// </summary>
        public string KeyQuestAchieveMessage { get { return _terms["KeyQuestAchieveMessage"]; } }
        public string KeyQuestRetrieveReward { get { return _terms["KeyQuestRetrieveReward"]; } }
        public string KeyQuestForMoreInfo { get { return _terms["KeyQuestForMoreInfo"]; } }
        /// <summary>
        /// KeyQuestNavigButton is spelled as written, and its row key must match.
        /// </summary>
        public string KeyQuestNavigButton { get { return _terms["KeyQuestNavigButton"]; } }
        public string KeyQuestRequirements { get { return _terms["KeyQuestRequirements"]; } }
        public string KeyQuestAchievement { get { return _terms["KeyQuestAchievement"]; } }

        //チュートリアル時のバルーン
        public string TutorialDuelDeckEditBalloonMessage { get { return _terms["TutorialDuelDeckEditBalloonMessage"]; } }
        /// <summary>
        /// The tutorial balloon texts each map to one key, one for each step named in the key.
        /// </summary>
        public string TutorialDuelEntryReadyBalloonMessage { get { return _terms["TutorialDuelEntryReadyBalloonMessage"]; } }
        public string TutorialDuelEntryBalloonMessage { get { return _terms["TutorialDuelEntryBalloonMessage"]; } }
        public string TutorialDungeonHuntingBalloonMessage { get { return _terms["TutorialDungeonHuntingBalloonMessage"]; } }
        public string TutorialDungeonEntrySearchBalloonMessage { get { return _terms["TutorialDungeonEntrySearchBalloonMessage"]; } }
        public string TutorialDungeonEntryTimeSelectBalloonMessage { get { return _terms["TutorialDungeonEntryTimeSelectBalloonMessage"]; } }
        public string TutorialDungeonEntryUnitDispatchBalloonMessage { get { return _terms["TutorialDungeonEntryUnitDispatchBalloonMessage"]; } }
        public string TutorialDungeonEntryUnitEditBalloonMessage { get { return _terms["TutorialDungeonEntryUnitEditBalloonMessage"]; } }

        //ゲーム開始ダイアログ
        public string DialogRegisterNewGameIntro { get { return _terms["DialogRegisterNewGameIntro"]; } }
        /// <summary>
        /// The opening registration dialog texts each read their own row.
        /// </summary>
        public string PleaseSelectYourInitialCard { get { return _terms["PleaseSelectYourInitialCard"]; } }
        public string SelectAnother { get { return _terms["SelectAnother"]; } }
        public string PleaseSelectYourStartingLocation { get { return _terms["PleaseSelectYourStartingLocation"]; } }
        public string ConfirmStartingLocation { get { return _terms["ConfirmStartingLocation"]; } }
        public string PleaseTellYourPlayerName { get { return _terms["PleaseTellYourPlayerName"]; } }
        public string PleaseInputUserName { get { return _terms["PleaseInputUserName"]; } }
        /// <summary>
        /// InviteCode and its three related texts are separate keys.
        /// </summary>
        public string InviteCode { get { return _terms["InviteCode"]; } }
        public string PleaseInputInviteCode { get { return _terms["PleaseInputInviteCode"]; } }
        public string NotInputInviteCode { get { return _terms["NotInputInviteCode"]; } }
        public string InviteCodeNoticeMessage { get { return _terms["InviteCodeNoticeMessage"]; } }
        /// <summary>
        /// RegistedNameLenghtOver is spelled as written, and the definition row must use that exact
        /// key.
        /// </summary>
        public string RegistedNameLenghtOver { get { return _terms["RegistedNameLenghtOver"]; } }
        public string UserRegisterConfirmationMessage { get { return _terms["UserRegisterConfirmationMessage"]; } }
        public string DialogRegisterNewGameEnd { get { return _terms["DialogRegisterNewGameEnd"]; } }
        /// <summary>
        /// The four initial card slots use ordinal words, not digits, in their keys. Each slot has
        /// separate Number, Name and Comment rows, so a full set is twelve keys.
        /// </summary>
        public string InitialFirstCardNumber { get { return _terms["InitialFirstCardNumber"]; } }
        public string InitialSecondCardNumber { get { return _terms["InitialSecondCardNumber"]; } }
        public string InitialThirdCardNumber { get { return _terms["InitialThirdCardNumber"]; } }
        public string InitialFourthCardNumber { get { return _terms["InitialFourthCardNumber"]; } }
        public string InitialFirstCardName { get { return _terms["InitialFirstCardName"]; } }
        public string InitialSecondCardName { get { return _terms["InitialSecondCardName"]; } }
        public string InitialThirdCardName { get { return _terms["InitialThirdCardName"]; } }
        public string InitialFourthCardName { get { return _terms["InitialFourthCardName"]; } }
        public string InitialFirstCardComment { get { return _terms["InitialFirstCardComment"]; } }
        public string InitialSecondCardComment { get { return _terms["InitialSecondCardComment"]; } }
        public string InitialThirdCardComment { get { return _terms["InitialThirdCardComment"]; } }
        public string InitialFourthCardComment { get { return _terms["InitialFourthCardComment"]; } }
        /// <summary>
        /// SelectPosition and SelectPositionNaviText are two rows.
        /// </summary>
        public string SelectPosition { get { return _terms["SelectPosition"]; } }
        public string SelectPositionNaviText { get { return _terms["SelectPositionNaviText"]; } }
        /// <summary>
        /// OpeningSkip and the five Opening sentences are individual keys. The sentences are not
        /// joined here.
        /// </summary>
        public string OpeningSkip { get { return _terms["OpeningSkip"]; } }
        public string OpeningFirstSentence { get { return _terms["OpeningFirstSentence"]; } }
        public string OpeningSecondSentence { get { return _terms["OpeningSecondSentence"]; } }
        public string OpeningThirdSentence { get { return _terms["OpeningThirdSentence"]; } }
        public string OpeningFourthSentence { get { return _terms["OpeningFourthSentence"]; } }
        public string OpeningFifthSentence { get { return _terms["OpeningFifthSentence"]; } }

        //引き継ぎパスワード
        public string TakeOverHeaderMessage { get { return _terms["TakeOverHeaderMessage"]; } }
        /// <summary>
        /// The take-over texts from here on each read one row. TakeOverWelcomeMessage and
        /// TakeOverWelcomeMessage2 are distinct keys.
        /// </summary>
        public string TakeOverCautionMessage { get { return _terms["TakeOverCautionMessage"]; } }
        public string TakeOverNoticeTitle { get { return _terms["TakeOverNoticeTitle"]; } }
        public string TakeOverNoticeMessage { get { return _terms["TakeOverNoticeMessage"]; } }
        public string TakeOverNotPlayWorld { get { return _terms["TakeOverNotPlayWorld"]; } }
        public string TakeOverMainWorldConfirmMessage { get { return _terms["TakeOverMainWorldConfirmMessage"]; } }
        public string TakeOverMainWorld { get { return _terms["TakeOverMainWorld"]; } }
        public string TakeOverConfirmationHeaderMessage { get { return _terms["TakeOverConfirmationHeaderMessage"]; } }
        public string TakeOverAfterWorld { get { return _terms["TakeOverAfterWorld"]; } }
        /// <summary>
        /// The cards-of-world texts are separate keys, and NoTakeOverCardsMessage is its own row.
        /// </summary>
        public string TakeOverAllCardsOfMainWorld { get { return _terms["TakeOverAllCardsOfMainWorld"]; } }
        public string TakeOverCardsOfSubWorldInfo { get { return _terms["TakeOverCardsOfSubWorldInfo"]; } }
        public string NoTakeOverCardsMessage { get { return _terms["NoTakeOverCardsMessage"]; } }
        public string BackToTakeOverConfirmation { get { return _terms["BackToTakeOverConfirmation"]; } }
        /// <summary>
        /// The warning and drag texts in this block each read one row.
        /// </summary>
        public string TakeOverLackCardMessage { get { return _terms["TakeOverLackCardMessage"]; } }
        public string TakeOverSetCardWarningMessage { get { return _terms["TakeOverSetCardWarningMessage"]; } }
        public string TakeOverDragHereToCard { get { return _terms["TakeOverDragHereToCard"]; } }
        public string TakeOverCardsCount { get { return _terms["TakeOverCardsCount"]; } }
        public string TakeOverWelcomeMessage { get { return _terms["TakeOverWelcomeMessage"]; } }
        public string TakeOverWelcomeMessage2 { get { return _terms["TakeOverWelcomeMessage2"]; } }
        public string TakeOverWarningMessage { get { return _terms["TakeOverWarningMessage"]; } }
        /// <summary>
        /// The SR and CombatPower important-card texts are separate rows. SR is uppercase in the
        /// key.
        /// </summary>
        public string TakeOverImportantCardsOfSR { get { return _terms["TakeOverImportantCardsOfSR"]; } }
        public string TakeOverImportantCardsOfCombatPower { get { return _terms["TakeOverImportantCardsOfCombatPower"]; } }
        public string TakeOverImportantCardsDialogMessage { get { return _terms["TakeOverImportantCardsDialogMessage"]; } }
        public string TakeOverImportantCardsCautionMessage { get { return _terms["TakeOverImportantCardsCautionMessage"]; } }
        /// <summary>
        /// TakeOverDeleteCardsCautionMessage reads one row.
        /// </summary>
        public string TakeOverDeleteCardsCautionMessage { get { return _terms["TakeOverDeleteCardsCautionMessage"]; } }


        /// <summary>
        /// Lot reads a single short key.
        /// </summary>
        public string Lot { get { return _terms["Lot"]; } }

        //トップメニュー項目
        public string Quest { get { return _terms["Quest"]; } }
        /// <summary>
        /// Duel here is a separate key from the Title_Duel and Duel-prefixed texts elsewhere.
        /// </summary>
        public string Duel { get { return _terms["Duel"]; } }
        public string Report { get { return _terms["Report"]; } }
        public string Mail { get { return _terms["Mail"]; } }
        /// <summary>
        /// Ranking, Profile, Help and InGameNews are independent rows.
        /// </summary>
        public string Ranking { get { return _terms["Ranking"]; } }
        public string Profile { get { return _terms["Profile"]; } }
        public string Help { get { return _terms["Help"]; } }
        public string InGameNews { get { return _terms["InGameNews"]; } }

        // 本番アクティベーション

        public string DoActivation { get { return _terms["DoActivation"]; } }
        /// <summary>
        /// The activation texts in this block are separate keys, and the Failed and Success results
        /// each need their own row.
        /// </summary>
        public string ActivationBtnMessage { get { return _terms["ActivationBtnMessage"]; } }
        public string ActivationMessage { get { return _terms["ActivationMessage"]; } }
        public string ActivationSubMessage { get { return _terms["ActivationSubMessage"]; } }
        public string AlreadyActivated { get { return _terms["AlreadyActivated"]; } }
        public string ActivationFailed { get { return _terms["ActivationFailed"]; } }
        public string ActivationSuccess { get { return _terms["ActivationSuccess"]; } }

        /// <summary>
        /// CautionCpBuyNoActivation uses "Cp" in mixed case, which the row key must match.
        /// </summary>
        public string CautionCpBuyNoActivation { get { return _terms["CautionCpBuyNoActivation"]; } }

        //SmartMC対応
        public string SettingAccountMessage { get { return _terms["SettingAccountMessage"]; } }
        /// <summary>
        /// SettingAccountSubMessage is separate from SettingAccountMessage, one line up.
        /// </summary>
        public string SettingAccountSubMessage { get { return _terms["SettingAccountSubMessage"]; } }

        /// <summary>
        /// LightServiceConfirmText reads one row.
        /// </summary>
        public string LightServiceConfirmText { get { return _terms["LightServiceConfirmText"]; } }

        /// <summary>
        /// The consent and caution texts are three rows, each of which may span several lines
        /// through backslash-n.
        /// </summary>
        public string ConsentMatterText { get { return _terms["ConsentMatterText"]; } }
        public string ConsentLightServiceText { get { return _terms["ConsentLightServiceText"]; } }
        public string LightServiceCautionsText { get { return _terms["LightServiceCautionsText"]; } }

        /// <summary>
        /// The login-related texts from here on each read their own key. GoToTitle is separate from
        /// BackToTitleMessage.
        /// </summary>
        public string MobageNotLoginWarning { get { return _terms["MobageNotLoginWarning"]; } }
        public string MobageConfirmLogout { get { return _terms["MobageConfirmLogout"]; } }
        public string GoToTitle { get { return _terms["GoToTitle"]; } }
        public string MobageLoginSelectDescription { get { return _terms["MobageLoginSelectDescription"]; } }
        public string MobageLoginOrMobageRegist { get { return _terms["MobageLoginOrMobageRegist"]; } }
        public string DontLoginStart { get { return _terms["DontLoginStart"]; } }
        /// <summary>
        /// The last key in this block reads one row.
        /// </summary>
        public string MobageLegal { get { return _terms["MobageLegal"]; } }
        //スペース１行目画面遷移タイトル
        public string Title { get { return _terms["Title"]; } }
        /// <summary>
        /// The screen title keys contain underscores, and Title_ and SubTitle_ keys are read
        /// separately. A screen whose SubTitle_ row is missing gets an empty subtitle even when its
        /// Title_ row exists.
        /// </summary>
        public string Title_WorldSelection { get { return _terms["Title_WorldSelection"]; } }
        public string SubTitle_WorldSelection { get { return _terms["SubTitle_WorldSelection"]; } }
        public string Title_WorldSwitching { get { return _terms["Title_WorldSwitching"]; } }
        public string SubTitle_WorldSwitching { get { return _terms["SubTitle_WorldSwitching"]; } }
        /// <summary>
        /// The Header_ keys are a third naming group, independent of the Title_ and SubTitle_ rows.
        /// </summary>
        public string Header_ConstructionInformation { get { return _terms["Header_ConstructionInformation"]; } }
        public string Header_ConstructionMenu { get { return _terms["Header_ConstructionMenu"]; } }
        public string Header_InputAxis { get { return _terms["Header_InputAxis"]; } }
        public string Header_MoveTerritoryBase { get { return _terms["Header_MoveTerritoryBase"]; } }
        public string Header_DispatchInformation { get { return _terms["Header_DispatchInformation"]; } }
        public string Header_Dispatch { get { return _terms["Header_Dispatch"]; } }
        /// <summary>
        /// Title_Deck and Title_DuelDeck are separate keys.
        /// </summary>
        public string Title_Deck { get { return _terms["Title_Deck"]; } }
        public string Title_DuelDeck { get { return _terms["Title_DuelDeck"]; } }
        public string Header_SelectOrganizationTroopUnits { get { return _terms["Header_SelectOrganizationTroopUnits"]; } }
        /// <summary>
        /// Title_Union and Title_Dungeon read their own rows. SubTitle_Dungeon is separate.
        /// </summary>
        public string Title_Union { get { return _terms["Title_Union"]; } }
        public string Title_Dungeon { get { return _terms["Title_Dungeon"]; } }
        public string SubTitle_Dungeon { get { return _terms["SubTitle_Dungeon"]; } }
        /// <summary>
        /// The Duel and LeagueDuel title pairs are four distinct keys.
        /// </summary>
        public string Title_Duel { get { return _terms["Title_Duel"]; } }
        public string SubTitle_Duel { get { return _terms["SubTitle_Duel"]; } }
        public string Title_LeagueDuel { get { return _terms["Title_LeagueDuel"]; } }
        public string SubTitle_LeagueDuel { get { return _terms["SubTitle_LeagueDuel"]; } }

        /// <summary>
        /// Title_Shop and SubTitle_Shop are two rows.
        /// </summary>
        public string Title_Shop { get { return _terms["Title_Shop"]; } }
        public string SubTitle_Shop { get { return _terms["SubTitle_Shop"]; } }

        /// <summary>
        /// Title_ChargeCP and SubTitle_ChargeCP keep the uppercase CP in both keys.
        /// </summary>
        public string Title_ChargeCP { get { return _terms["Title_ChargeCP"]; } }
        public string SubTitle_ChargeCP { get { return _terms["SubTitle_ChargeCP"]; } }

        /// <summary>
        /// The initial card selection title and subtitle each read one row.
        /// </summary>
        public string Title_InitialCardSelection { get { return _terms["Title_InitialCardSelection"]; } }
        public string SubTitle_InitialCardSelection { get { return _terms["SubTitle_InitialCardSelection"]; } }

        /// <summary>
        /// The location selection title pair is two separate keys.
        /// </summary>
        public string Title_LocationSelection { get { return _terms["Title_LocationSelection"]; } }
        public string SubTitle_LocationSelection { get { return _terms["SubTitle_LocationSelection"]; } }

        /// <summary>
        /// The player name entry title pair is two separate keys.
        /// </summary>
        public string Title_PlayerNameEntry { get { return _terms["Title_PlayerNameEntry"]; } }
        public string SubTitle_PlayerNameEntry { get { return _terms["SubTitle_PlayerNameEntry"]; } }

        /// <summary>
        /// Title_Option is a different key from Option, above.
        /// </summary>
        public string Title_Option { get { return _terms["Title_Option"]; } }
        public string SubTitle_Option { get { return _terms["SubTitle_Option"]; } }

        /// <summary>
        /// The force login title pair is two rows.
        /// </summary>
        public string Title_ForceLogin { get { return _terms["Title_ForceLogin"]; } }
        public string SubTitle_ForceLogin { get { return _terms["SubTitle_ForceLogin"]; } }

        /// <summary>
        /// Title_ClearUserLog has no matching SubTitle_ property. Any such row is reachable only
        /// through the string indexer.
        /// </summary>
        public string Title_ClearUserLog { get { return _terms["Title_ClearUserLog"]; } }

        /// <summary>
        /// Header_SelectDispatchTerritoryBase reads one row.
        /// </summary>
        public string Header_SelectDispatchTerritoryBase { get { return _terms["Header_SelectDispatchTerritoryBase"]; } }

        /// <summary>
        /// Header_SelectDispatchUnit reads one row.
        /// </summary>
        public string Header_SelectDispatchUnit { get { return _terms["Header_SelectDispatchUnit"]; } }

        /// <summary>
        /// The account setting title pair is two rows.
        /// </summary>
        public string Title_AccountSetting { get { return _terms["Title_AccountSetting"]; } }
        public string SubTitle_AccountSetting { get { return _terms["SubTitle_AccountSetting"]; } }

        /// <summary>
        /// Title_TakeOverWorld and SubTitle_TakeOverWorld each read their own row.
        /// </summary>
        public string Title_TakeOverWorld { get { return _terms["Title_TakeOverWorld"]; } }
        public string SubTitle_TakeOverWorld { get { return _terms["SubTitle_TakeOverWorld"]; } }

        /// <summary>
        /// The three take-over confirmation titles are separate keys.
        /// </summary>
        public string Title_TakeOverConfirmation { get { return _terms["Title_TakeOverConfirmation"]; } }
        public string Title_TakeOverCards { get { return _terms["Title_TakeOverCards"]; } }
        public string Title_TakeOverCardsConfirmation { get { return _terms["Title_TakeOverCardsConfirmation"]; } }

        // お得アイコン関連
        public string OfferExplainText { get { return _terms["OfferExplainText"]; } }
        /// <summary>
        /// OpenOfferButtonText reads its own row, separate from OfferExplainText.
        /// </summary>
        public string OpenOfferButtonText { get { return _terms["OpenOfferButtonText"]; } }

        /// <summary>
        /// RewardText is a different key from Reward, so each needs its own row.
        /// </summary>
        public string RewardText { get { return _terms["RewardText"]; } }
        /// <summary>
        /// OfferRewardReceiveCP and OfferRewardNone are independent rows.
        /// </summary>
        public string OfferRewardReceiveCP { get { return _terms["OfferRewardReceiveCP"]; } }
        public string OfferRewardNone { get { return _terms["OfferRewardNone"]; } }
        //　お得アイコン取得済CPパレット用
        public string OfferCP { get { return _terms["OfferCP"]; } }



        /// <summary>
        /// The keys in this block share a prefix with an underscore, and each is looked up exactly
        /// as written.
        /// </summary>
        public string MyCard_ChargeCPDialogMessage { get { return _terms["MyCard_ChargeCPDialogMessage"]; } }
        public string MyCard_ID { get { return _terms["MyCard_ID"]; } }
        public string MyCard_Pass { get { return _terms["MyCard_Pass"]; } }
        public string MyCard_ChargeCP { get { return _terms["MyCard_ChargeCP"]; } }
        public string MyCard_CPItemList { get { return _terms["MyCard_CPItemList"]; } }
        /// <summary>
        /// MyCard_CPItem and MyCard_CPItemWithBonus are separate rows, and the WithBonus variant
        /// has no fallback.
        /// </summary>
        public string MyCard_CPItem { get { return _terms["MyCard_CPItem"]; } }
        public string MyCard_CPItemWithBonus { get { return _terms["MyCard_CPItemWithBonus"]; } }
        /// <summary>
        /// The three button labels each read one row.
        /// </summary>
        public string MyCard_InGameButton { get { return _terms["MyCard_InGameButton"]; } }
        public string MyCard_BillingButton { get { return _terms["MyCard_BillingButton"]; } }
        public string MyCard_EWalletButton { get { return _terms["MyCard_EWalletButton"]; } }
        /// <summary>
        /// The three list messages differ in the segment after the prefix and are independent keys.
        /// </summary>
        public string MyCard_Billing_CPListMessage { get { return _terms["MyCard_Billing_CPListMessage"]; } }
        public string MyCard_Billing_CPItemListMessage { get { return _terms["MyCard_Billing_CPItemListMessage"]; } }
        public string MyCard_EWallet_CPItemListMessage { get { return _terms["MyCard_EWallet_CPItemListMessage"]; } }

        // ポップアップページ用(スマホ用)
        public string PleaseSelectPurchaseType { get { return _terms["PleaseSelectPurchaseType"]; } }
        /// <summary>
        /// The last two purchase texts read their own rows and, like every key here, return an
        /// empty string when their rows are absent.
        /// </summary>
        public string GoToGooglePurchase { get { return _terms["GoToGooglePurchase"]; } }
        public string GoToMyCardPurchase { get { return _terms["GoToMyCardPurchase"]; } }

    }
}
