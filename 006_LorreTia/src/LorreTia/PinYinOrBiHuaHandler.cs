/*
 * Collects typed keys into a small Keys buffer, uses the shared IMEState status to decide what
 * each key means, and turns the buffer into structures stored in PinYinOrBiHuaVectors.
 * addShengMuKey and addYunMuKey are the entry points. Each one ignores keys once the vectors pass
 * 18 entries, then tries the LianHua path, then a step back when a key repeats the one before the
 * last, and only then an acceptance check before addKey. The first buffered key fixes the status;
 * each change to the buffer is reread through analysisKeysMeans and looked up in PYInformation.
 * Whenever a structure is stored, putSomeWordsToPool queries ChineseWordsSQliteLayer in the
 * background and hands the words to CrossIMECoreHandler, adding first- and last-character filters
 * when BiHua entries exist.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorreTia
{
    using Keys = FenroRa.Keys;
    using IKeyInfo = FenroRa.IKeyInfo;
    using UnitStructure = FenroRa.UnitStructure;
    using PYInformation = FenroRa.PYInformation;

    public class PinYinOrBiHuaHandler
    {
        /// <summary>
        /// Status values kept in the IMEState singleton. analysisStatus picks one from the first
        /// buffered key, and only dealLianHua sets STATUS_LIANHUA.
        /// </summary>
        private const int STATUS_NIL = 0;
        private const int STATUS_SH = 1;
        private const int STATUS_YUN = 2;
        private const int STATUS_YUN1 = 3;
        private const int STATUS_SHANDYUN = 4;
        private const int STATUS_LIANHUA = 5;

        /// <summary>
        /// Key type codes compared with IKeyInfo.getKeyType(). Codes 1000 to 1999 divide by 1000 to
        /// 1, which getKeyMeanWithSecondType handles separately: KEY_B (1000) and KEY_YU1 (1001)
        /// give 1, while KEY_YU2 (2001) gives 2.
        /// </summary>
        private const int KEY_B = 1000;
        private const int KEY_YU1 = 1001;
        private const int KEY_YU2 = 2001;
        private const int KEY_SH = 2003;
        private const int KEY_N = 2004;
        private const int KEY_G = 2005;
        private const int KEY_I = 2101;
        private const int KEY_U = 2102;

        /// <summary>
        /// Holds the structures already produced. Its size is the 18-entry input cap, its BiHua
        /// counter drives the word filters, and its contents feed each SQLCommander.
        /// </summary>
        private PinYinOrBiHuaVectors pinYinOrBiHuaVectors;
        /// <summary>
        /// Keys of the unit being typed. addKey caps it at four, and analysisKeysMeans turns it
        /// into one char per key.
        /// </summary>
        private Keys keys = new Keys();

        public PinYinOrBiHuaHandler()
        {
            // Resets the shared IMEState before the vectors exist, so the first key starts from a
            // cleared status.
            IMEState.Clear();
            pinYinOrBiHuaVectors = new PinYinOrBiHuaVectors();
        }

        public bool isHasBiHua()
        {
            // Gates the BiHua filters in both word queries.
            return getPinYinOrBiHuaVectors().getBiHuaCounter() > 0;
        }

        /// <summary>
        /// A fifth key is dropped silently, with no reanalysis. Only the first key sets the status.
        /// Every accepted key then reanalyses the whole buffer, so an added key can change how the
        /// earlier keys are read.
        /// </summary>
        private void addKey(IKeyInfo keyButton)
        {
            if (getKeys().size() == 4)
            {
                return;
            }
            getKeys().add(keyButton);
            if (getKeys().size() == 1) {
                analysisStatus();
            }
            analysisKeys();
        }

        /// <summary>
        /// The order matters. An empty buffer takes the key directly, which also sets the status.
        /// The LianHua path is tried before the step back and the acceptance table, so a key it
        /// consumes is never checked against them.
        /// </summary>
        public void addShengMuKey(IKeyInfo shButton)
        {
            if (pinYinOrBiHuaVectors.size() > 18)
            {
                return;
            }
            if (getKeys().size() == 0)
            {
                addKey(shButton);
                return;
            }
            if (dealLianHuaWithShengMu(shButton))
            {
                return;
            }
            if (tryToBackupShengMu(shButton))
            {
                return;
            }
            if (isAcceptShengMuKey(shButton))
            {
                addKey(shButton);
            }
        }

        /// <summary>
        /// Keeps keys that continue the current unit out of LianHua. In STATUS_SH with one buffered
        /// key, KEY_SH, KEY_I and KEY_U go on to the acceptance check, where a KEY_YU2 last key
        /// accepts them. In STATUS_SHANDYUN, KEY_N and KEY_G go on the same way. Everything else
        /// goes to dealLianHua.
        /// </summary>
        private bool dealLianHuaWithShengMu(IKeyInfo shButton)
        {
            int inputThisKeyType = shButton.getKeyType();
            int nowStatus = IMEState.getInstance().getStatus();
            if (nowStatus == STATUS_SH)
            {
                switch (inputThisKeyType)
                {
                    case KEY_SH:
                    case KEY_I:
                    case KEY_U:
                        if (getKeys().size() == 1)
                        {
                            return false;
                        }
                        break;
                }
            }
            if (nowStatus == STATUS_SHANDYUN)
            {
                if (inputThisKeyType == KEY_N || inputThisKeyType == KEY_G)
                {
                    return false;
                }
            }
            return dealLianHua(shButton);
        }

        /// <summary>
        /// Acceptance table keyed by the last buffered key's type and the current status. For
        /// example, last key KEY_N, new key KEY_G, status STATUS_YUN returns true. A last key type
        /// not listed returns false at once, and a listed type with no matching rule falls through
        /// to false.
        /// </summary>
        private bool isAcceptShengMuKey(IKeyInfo shButton)
        {
            int thisKeyType = shButton.getKeyType();
            int nowStatus = IMEState.getInstance().getStatus();
            // Callers reach here only with a non-empty buffer, and a null last key is rejected
            // anyway.
            IKeyInfo lastInput = getKeys().getLast(0);
            if (lastInput == null)
            {
                return false;
            }
            switch (lastInput.getKeyType())
            {
                case KEY_I:
                case KEY_U:
                    if (thisKeyType == KEY_N)
                    {
                        if (nowStatus == STATUS_YUN1 || nowStatus == STATUS_SHANDYUN)
                        {
                            return true;
                        }
                    }
                    if (thisKeyType == KEY_G)
                    {
                        if (nowStatus == STATUS_YUN1 || nowStatus == STATUS_SHANDYUN)
                        {
                            return true;
                        }
                    }
                    break;
                case KEY_N:
                    if (thisKeyType == KEY_G)
                    {
                        if (nowStatus == STATUS_YUN || nowStatus == STATUS_YUN1 || nowStatus == STATUS_SHANDYUN)
                        {
                            return true;
                        }
                    }
                    break;
                case KEY_YU2:
                    switch (thisKeyType)
                    {
                        case KEY_SH:
                        case KEY_I:
                        case KEY_U:
                        case KEY_YU1:
                            return true;
                    }
                    break;
                case KEY_B:
                    if (thisKeyType == KEY_N)
                    {
                        return true;
                    }
                    break;
                case KEY_YU1:
                    // KEY_I after KEY_YU1 is accepted only while KEY_YU1 is the sole key in
                    // STATUS_YUN1, so it can only become the second key.
                    if (thisKeyType == KEY_I && nowStatus == STATUS_YUN1 && getKeys().size() == 1)
                    {
                        return true;
                    }
                    if (thisKeyType == KEY_N && (nowStatus == STATUS_YUN || nowStatus == STATUS_YUN1))
                    {
                        return true;
                    }
                    if (thisKeyType == KEY_G)
                    {
                        if (nowStatus == STATUS_YUN || nowStatus == STATUS_YUN1)
                        {
                            return true;
                        }
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// When the new key's info equals the key before the last one, the new key is not added.
        /// The last key is removed and the buffer reanalysed. For example, buffer [A, B] plus a key
        /// equal to A gives [A]. This needs at least two buffered keys.
        /// </summary>
        private bool tryToBackupShengMu(IKeyInfo shButton)
        {
            if (getKeys().size() > 1 && getKeys().getLast(1).getKeyInfo().Equals(shButton.getKeyInfo()))
            {
                removeKey();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same order as addShengMuKey, except that dealLianHua is called with no exclusions, so
        /// any YunMu key can enter or continue LianHua.
        /// </summary>
        public void addYunMuKey(IKeyInfo yunButton)
        {
            if (pinYinOrBiHuaVectors.size() > 18)
            {
                return;
            }
            if (getKeys().size() == 0)
            {
                addKey(yunButton);
                return;
            }
            if (dealLianHua(yunButton))
            {
                return;
            }
            if (tryToBackUpYunMu(yunButton))
            {
                return;
            }
            if (isAcceptYunMu(yunButton))
            {
                addKey(yunButton);
            }
        }

        /// <summary>
        /// Holds the key returned by Keys.addAndGoAhead while in LianHua. getMaybeYunMu and
        /// getMaybeYunMuBySecondType put it back at the head of the buffer from offset 1 as a
        /// second try. It is cleared when LianHua starts and in clearInputInfo.
        /// </summary>
        private IKeyInfo middlePY = null;
        /// <summary>
        /// In STATUS_LIANHUA the key goes through addAndGoAhead. In STATUS_NIL, STATUS_SH or
        /// STATUS_SHANDYUN, LianHua starts instead: the buffer is replaced by this key alone and
        /// the status switches. Returns false when no YunMu fits, and the caller then goes on with
        /// its other checks against the buffer and status already changed here.
        /// </summary>
        private bool dealLianHua(IKeyInfo info)
        {
            if (IMEState.getInstance().getStatus() == STATUS_LIANHUA)
            {
                middlePY = getKeys().addAndGoAhead(info);
                return analysisKeysUnderLianHua();
            }
            if (isDealShengYunLianHua())
            {
                getKeys().clearAndAdd(info);
                IMEState.getInstance().setStatus(STATUS_LIANHUA);
                middlePY = null;
                return analysisKeysUnderLianHua();
            }
            return false;
        }

        /// <summary>
        /// Stores the found YunMu with the current buffer size and requests words.
        /// putSomeWordsToPool is not awaited, so this returns true before any words are shown.
        /// </summary>
        private bool analysisKeysUnderLianHua()
        {
            UnitStructure maybeYunMu = getMaybeYunMu();
            if (maybeYunMu != null)
            {
                getPinYinOrBiHuaVectors().inputYunMuStructure(maybeYunMu, getKeysSize());
                putSomeWordsToPool();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Three stages, each returning the first candidate that isYunMuSuitNowShengMu accepts.
        /// They try every combination of second-type meanings for the whole buffer, then the buffer
        /// with middlePY at its head, then shorter key lists through findWithRidWithSecondType.
        /// </summary>
        private UnitStructure getMaybeYunMuBySecondType()
        {
            List<List<char>> keyMeans = analysisKeysMeansWithSecondType(getKeys());
            if (keyMeans != null)
            {
                foreach (List<char> charTest in keyMeans)
                {
                    UnitStructure maybeYunMu = PYInformation.findMaybeYunMu(charTest.ToArray());
                    if (isYunMuSuitNowShengMu(maybeYunMu))
                    {
                        return maybeYunMu;
                    }
                }
            }

            Keys keysTemp = getKeys();
            if (middlePY != null)
            {
                Keys testKeys = keysTemp.getKeysWithOffset(1);
                testKeys.insertToHead(middlePY);
                keyMeans = analysisKeysMeansWithSecondType(testKeys);
                if (keyMeans != null)
                {
                    foreach (List<char> charTest in keyMeans)
                    {
                        UnitStructure maybeYunMu = PYInformation.findMaybeYunMu(charTest.ToArray());
                        if (isYunMuSuitNowShengMu(maybeYunMu))
                        {
                            return maybeYunMu;
                        }
                    }
                }
            }
            Keys withRidOfArray = keysTemp;
            UnitStructure findRidOf = null;
            // Runs size minus 1 passes, each removing the first key before the next pass.
            // findWithRidWithSecondType returns only accepted candidates or null, so a non-null
            // result ends the search.
            for (int i = 1; i < keysTemp.size(); i++)
            {
                UnitStructure findRidTemp = findWithRidWithSecondType(withRidOfArray);
                if (findRidTemp != null)
                {
                    findRidOf = findRidTemp;
                    break;
                }
                withRidOfArray = withRidOfArray.getKeysRidOf(0);
            }
            return findRidOf;
        }

        /// <summary>
        /// Two phases. First it walks the lists made by repeated getKeysRidOf(0) down to one key;
        /// the loop ends only because each call returns fewer keys. Then it tries getKeysRidOf(i)
        /// for each index of the original list. Within each list, combinations are tried in the
        /// order the meanings were built.
        /// </summary>
        private UnitStructure findWithRidWithSecondType(Keys keysArgs)
        {
            Keys keys = keysArgs;
            while (keys.size() > 1) {
                keys = keys.getKeysRidOf(0);
                List<List<char>> keyMeans = analysisKeysMeansWithSecondType(keys);
                if (keyMeans != null)
                {
                    foreach (List<char> charTest in keyMeans)
                    {
                        UnitStructure maybeYunMu = PYInformation.findMaybeYunMu(charTest.ToArray());
                        if (isYunMuSuitNowShengMu(maybeYunMu))
                        {
                            return maybeYunMu;
                        }
                    }
                }
            }
            for (int i = 0; i < keysArgs.size(); i++)
            {
                Keys restKeys = keysArgs.getKeysRidOf(i);
                List<List<char>> keyMeans = analysisKeysMeansWithSecondType(restKeys);
                if (keyMeans != null)
                {
                    foreach (List<char> charTest in keyMeans)
                    {
                        UnitStructure maybeYunMu = PYInformation.findMaybeYunMu(charTest.ToArray());
                        if (isYunMuSuitNowShengMu(maybeYunMu))
                        {
                            return maybeYunMu;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds every combination of per-key candidate chars. Each key is read with the previous
        /// key as context. For example, a first key giving [a, b] and a second giving [c, d]
        /// produce [a,c], [a,d], [b,c], [b,d]. Each key yields at least one char, so the number of
        /// combinations is the product of the per-key counts. Returns null for an empty list.
        /// </summary>
        private List<List<char>> analysisKeysMeansWithSecondType(Keys keys)
        {
            if (keys.size() == 0) {
                return null;
            }
            List<List<char>> keysMean = new List<List<char>>();
            IKeyInfo keyTemp = null;
            for (int i = 0; i < keys.size(); i++) {
                List<char> keyMean = getKeyMeanWithSecondType(keyTemp, keys.get(i));
                if (keysMean.Count == 0) {
                    foreach (char key in keyMean) {
                        keysMean.Add(new List<char>() { key });
                    }
                } else {
                    keysMean = combine(keysMean, keyMean);
                }
                keyTemp = keys.get(i);
            }
            return keysMean;
        }

        /// <summary>
        /// clone places the copies of each existing combination next to each other, so index i
        /// modulo len gives each copy a different new char. For example, 2 combinations and 2 chars
        /// give 4 lists, with chars appended in the order 0, 1, 0, 1.
        /// </summary>
        private List<List<T>> combine<T>(List<List<T>> keysMean, List<T> list)
        {
            keysMean = clone(keysMean, list.Count);
            int len = list.Count;
            for (int i = 0; i < keysMean.Count; i++) {
                keysMean[i].Add(list[i % len]);
            }
            return keysMean;
        }

        /// <summary>
        /// Copies each inner list into a new list, so appending to one copy does not change the
        /// others or the input.
        /// </summary>
        private List<List<T>> clone<T>(List<List<T>> keysMean, int count)
        {
            List<List<T>> keysMeanClone = new List<List<T>>();
            for (int i = 0, len = keysMean.Count; i < len; i++) {
                for (int j = 0; j < count; j++)
                {
                    List<T> keysMeanArray = new List<T>();
                    keysMeanArray.AddRange(keysMean[i]);
                    keysMeanClone.Add(keysMeanArray);
                }
            }
            return keysMeanClone;
        }

        /// <summary>
        /// The order of chars in the result is the order in which combinations are tried, and
        /// callers take the first suitable one, so the order sets priority. A 1000-range key gives
        /// its own first char plus its second type if that differs. A first key of another type
        /// gives only its second type. Later keys also add 'n' or 'g' for KEY_N or KEY_G, placed
        /// first unless only the second type differs from the previous key's.
        /// </summary>
        private List<char> getKeyMeanWithSecondType(IKeyInfo keyTemp, IKeyInfo keyInfo)
        {
            List<char> key = new List<char>();
            if (keyInfo.getKeyType() / 1000 == 1)
            {
                key.Add(keyInfo.getKeyInfo()[0]);
                if (!key.Contains(keyInfo.getSecondKeyType()))
                {
                    key.Add(keyInfo.getSecondKeyType());
                }
                return key;
            }
            if (keyTemp == null)
            {
                key.Add(keyInfo.getSecondKeyType());
            }
            else
            {
                char keyTypeForNGGroup = getKeyTypeForNGGroup(keyInfo);
                if (keyTemp.getSecondKeyType() != keyInfo.getSecondKeyType() && keyTemp.getKeyType() != keyInfo.getKeyType())
                {
                    if (keyTypeForNGGroup != '0')
                    {
                        key.Add(keyTypeForNGGroup);
                    }
                    key.Add(keyInfo.getSecondKeyType());
                }
                else if (keyTemp.getSecondKeyType() != keyInfo.getSecondKeyType())
                {
                    key.Add(keyInfo.getSecondKeyType());
                    if (keyTypeForNGGroup != '0')
                    {
                        key.Add(keyTypeForNGGroup);
                    }
                }
                else
                {
                    if (keyTypeForNGGroup != '0')
                    {
                        key.Add(keyTypeForNGGroup);
                    }
                    key.Add(keyInfo.getSecondKeyType());
                }
            }
            return key;
        }

        /// <summary>
        /// Returns '0' as a marker for keys other than KEY_N and KEY_G; callers skip it.
        /// </summary>
        private static char getKeyTypeForNGGroup(IKeyInfo keyInfo)
        {
            char nG = '0';
            switch (keyInfo.getKeyType()) {
                case KEY_N:
                    nG = 'n';
                    break;
                case KEY_G:
                    nG = 'g';
                    break;
                default:
                    break;
            }
            return nG;
        }


        /// <summary>
        /// Same three stages as getMaybeYunMuBySecondType, but each key list is read as a single
        /// char array through analysisKeysMeans. Returns null when nothing fits, and
        /// analysisKeysUnderLianHua then reports failure.
        /// </summary>
        private UnitStructure getMaybeYunMu()
        {
            UnitStructure maybeYunMus = PYInformation.findMaybeYunMu(analysisKeysMeans());
            if (isYunMuSuitNowShengMu(maybeYunMus))
            {
                return maybeYunMus;
            }
            Keys keysTemp = getKeys();
            if (middlePY != null)
            {
                Keys testKeys = keysTemp.getKeysWithOffset(1);
                testKeys.insertToHead(middlePY);
                UnitStructure maybeYunMuTemp = PYInformation.findMaybeYunMu(analysisKeysMeans(testKeys));
                if (isYunMuSuitNowShengMu(maybeYunMuTemp))
                {
                    return maybeYunMuTemp;
                }
            }
            Keys withRidOfArray = keysTemp;
            UnitStructure findRidOf = null;
            // Runs size minus 1 passes, removing the first key after each pass that finds nothing.
            for (int i = 1; i < keysTemp.size(); i++)
            {
                UnitStructure findRidTemp = findWithRid(withRidOfArray);
                if (isYunMuSuitNowShengMu(findRidTemp))
                {
                    findRidOf = findRidTemp;
                    break;
                }
                withRidOfArray = withRidOfArray.getKeysRidOf(0);
            }
            return findRidOf;
        }

        /// <summary>
        /// The fit test is done by PinYinOrBiHuaVectors, and every YunMu search here passes its
        /// candidates through it.
        /// </summary>
        private bool isYunMuSuitNowShengMu(UnitStructure maybeYunMus2)
        {
            return getPinYinOrBiHuaVectors().isYunMuSuitNowShengMu(maybeYunMus2);
        }

        /// <summary>
        /// Like findWithRidWithSecondType: first the lists made by repeated getKeysRidOf(0), then
        /// each getKeysRidOf(i) of the original list, one char array per list.
        /// </summary>
        private UnitStructure findWithRid(Keys keysArgs)
        {
            Keys keys = keysArgs;
            while (keys.size() > 1) {
                keys = keys.getKeysRidOf(0);
                UnitStructure maybeYunMuTemp = PYInformation.findMaybeYunMu(analysisKeysMeans(keys));
                if (isYunMuSuitNowShengMu(maybeYunMuTemp))
                {
                    return maybeYunMuTemp;
                }
            }
            for (int i = 0; i < keysArgs.size(); i++)
            {
                Keys restKeys = keysArgs.getKeysRidOf(i);
                UnitStructure findRidOf = PYInformation.findMaybeYunMu(analysisKeysMeans(restKeys));
                if (isYunMuSuitNowShengMu(findRidOf))
                {
                    return findRidOf;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return pinYinOrBiHuaVectors.getCurrentPinYinInfo().ToString();
        }

        /// <summary>
        /// Stops when the vectors are empty or no CrossIMECoreHandler exists. The pinyin is shown
        /// at once and filters are set on the shared provider; the query itself runs later. The
        /// method contains no await, so its task completes once the query is handed off, not when
        /// words arrive. The SQLCommander reads the vectors only when the background action runs.
        /// </summary>
        public virtual async Task putSomeWordsToPool()
        {
            if (!isHavingPinYins())
            {
                return;
            }
            if (FenroRa.CrossIMECoreHandler.Instance == null) {
                return;
            }
            FenroRa.CrossIMECoreHandler.Instance.showPinyin(pinYinOrBiHuaVectors.getCurrentPinYinInfo());
            var provider = ChineseWordsSQliteLayer.Instance;
            if (isHasBiHua()) {
                provider.setFirstZiFilter(getFisrtZiFilter());
                provider.setLastZiFilter(getLastZiFilter());
            }
            FenroRa.SHTaskFactory.RunInMultiThread(new Action(async () =>
            {
                var commander = new SQLCommander(this.pinYinOrBiHuaVectors);
                var backHandler = FenroRa.CrossIMECoreHandler.Instance;
                var words = await provider.getSomeWordsAsync(commander);
                backHandler.showSomeWord(words);
            }));
        }

        /// <summary>
        /// Runs in this order: filters, then getAllWords with showAllWordDelegate, then showAllWord
        /// once all words are returned. Being async void, failures after the await cannot be
        /// observed by the caller.
        /// </summary>
        public async void putAllWordsToPool()
        {
            if (!isHavingPinYins())
            {
                return;
            }
            if (FenroRa.CrossIMECoreHandler.Instance == null) {
                return;
            }
            
            var provider = ChineseWordsSQliteLayer.Instance;
            if (isHasBiHua())
            {
                provider.setFirstZiFilter(getFisrtZiFilter());
                provider.setLastZiFilter(getLastZiFilter());
            }
            var commander = new SQLCommander(this.pinYinOrBiHuaVectors);
            var backHandler = FenroRa.CrossIMECoreHandler.Instance;
            var words = await provider.getAllWords(commander,
                FenroRa.CrossIMECoreHandler.Instance.showAllWordDelegate);
            backHandler.showAllWord(words);
        }
        /// <summary>
        /// Overriding this with false stops new LianHua from starting. A status already set to
        /// STATUS_LIANHUA is still handled by dealLianHua's first branch.
        /// </summary>
        protected virtual bool isUsingShengYunLianHua()
        {
            return true;
        }

        private bool isDealShengYunLianHua()
        {
            if (isUsingShengYunLianHua())
            {
                int status = IMEState.getInstance().getStatus();
                // STATUS_YUN, STATUS_YUN1 and STATUS_LIANHUA do not start a new LianHua.
                return status == STATUS_NIL || status == STATUS_SH || status == STATUS_SHANDYUN;
            }
            return false;
        }

        /// <summary>
        /// After KEY_B or KEY_YU1 the answer comes from isPossibleYunMu, which may also drop the
        /// last key. After KEY_YU2 only KEY_YU1 is accepted, and any other last key is rejected.
        /// Exceptions are reported and count as rejection.
        /// </summary>
        private bool isAcceptYunMu(IKeyInfo yunButton)
        {
            try
            {
                IKeyInfo lastInputKeyInfo = getKeys().getLast(0);
                if (lastInputKeyInfo == null)
                {
                    return true;
                }
                switch (lastInputKeyInfo.getKeyType())
                {
                    case KEY_B:
                    case KEY_YU1:
                        if (isPossibleYunMu(yunButton))
                        {
                            return true;
                        }
                        break;
                    case KEY_YU2:
                        if (yunButton.getKeyType() == KEY_YU1)
                        {
                            return true;
                        }
                        break;
                    default:
                        return false;
                }
            }
            catch (Exception e)
            {
                FenroRa.ErrorReporter.Report(e);
            }
            return false;
        }

        private bool tryToBackUpYunMu(IKeyInfo yunButton)
        {
            // Needs more than two buffered keys, one more than the ShengMu step back, so a two-key
            // buffer is never shortened this way.
            if (getKeys().size() > 2 && getKeys().getLast(1).getKeyInfo().Equals(yunButton.getKeyInfo()))
            {
                removeKey();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects at least one buffered key. Only the first key's type counts; other types give
        /// STATUS_NIL.
        /// </summary>
        public void analysisStatus()
        {
            switch (getKeys().get(0).getKeyType())
            {
                case KEY_YU2:
                    IMEState.getInstance().setStatus(STATUS_SH);
                    break;
                case KEY_B:
                    IMEState.getInstance().setStatus(STATUS_YUN);
                    break;
                case KEY_YU1:
                    IMEState.getInstance().setStatus(STATUS_YUN1);
                    break;
                case KEY_I:
                case KEY_U:
                    IMEState.getInstance().setStatus(STATUS_SHANDYUN);
                    break;
                default:
                    IMEState.getInstance().setStatus(STATUS_NIL);
                    break;
            }
        }

        public int getKeysSize()
        {
            return getKeys().size();
        }

        /// <summary>
        /// Keys and IMEState flags are reset only when keys exist, but the vectors' temp state is
        /// cleared in every call. The status itself is set again by analysisStatus on the next
        /// first key.
        /// </summary>
        public void resetInputStatus()
        {
            if (getKeys().size() > 0)
            {
                getKeys().clear();
                IMEState.getInstance().setIsInputing(false);
                IMEState.getInstance().setIsShengToYun(false);
                IMEState.getInstance().setIsCombine(false);
                IMEState.getInstance().setIsYunSuitToSheng(true);
            }
            getPinYinOrBiHuaVectors().clearTemp();
        }

        private void analysisKeys()
        {
            // Words are requested only when a structure was stored.
            char[] analysisKeys = analysisKeysMeans();
            //先试探一下
            if (getTranformToPYStructure(analysisKeys))
            {
                putSomeWordsToPool();
            }
        }

        /// <summary>
        /// One char gives a single YunMu in STATUS_YUN or STATUS_YUN1, and a ShengMu otherwise. Two
        /// chars in STATUS_SH give a double ShengMu. Anything else must match a YunMu, or false is
        /// returned and nothing is stored. Exceptions are reported and return false.
        /// </summary>
        private bool getTranformToPYStructure(char[] keysMean)
        {
            try
            {
                if (keysMean == null)
                {
                    return false;
                }
                if (keysMean.Length == 1)
                {
                    if (IMEState.getInstance().getStatus() == STATUS_YUN || IMEState.getInstance().getStatus() == STATUS_YUN1)
                    {
                        getPinYinOrBiHuaVectors().inputYunMuStructure(PYInformation.findSingleYunMu(keysMean[0]), getKeysSize());
                    }
                    else
                    {
                        getPinYinOrBiHuaVectors().inputShengMuStructure(PYInformation.findRightShengMu(keysMean[0]));
                    }
                }
                else if (keysMean.Length == 2 && IMEState.getInstance().getStatus() == STATUS_SH)
                {
                    getPinYinOrBiHuaVectors().inputShengMuStructure(PYInformation.findDoubleShengMu(keysMean));
                }
                else
                {
                    UnitStructure maybeYunMu = PYInformation.findMaybeYunMu(keysMean);
                    if (maybeYunMu == null)
                    {
                        return false;
                    }
                    getPinYinOrBiHuaVectors().inputYunMuStructure(maybeYunMu, getKeysSize());
                }
                return true;
            }
            catch (Exception e)
            {
                FenroRa.ErrorReporter.Report(e);
            }
            return false;
        }

        private char[] analysisKeysMeans()
        {
            return analysisKeysMeans(getKeys());
        }

        /// <summary>
        /// Reads the status once and maps each key to one char. In STATUS_SH, KEY_SH, KEY_I, KEY_U
        /// and KEY_YU1 become 'h'. In a YunMu status, KEY_N and KEY_G become 'n' and 'g'. Other
        /// keys default to the first char of their key info. For example, STATUS_SH with [KEY_YU2,
        /// KEY_SH] gives [YU2's first char, 'h'], and that two-char array goes to
        /// findDoubleShengMu.
        /// </summary>
        private char[] analysisKeysMeans(Keys keys)
        {
            if (keys.size() == 0)
            {
                return null;
            }
            char[] keysMean = new char[keys.size()];
            int len = keysMean.Length;
            int nowState = IMEState.getInstance().getStatus();
            for (int i = 0; i < len; i++)
            {
                IKeyInfo keyInfo = keys.get(i);
                switch (keyInfo.getKeyType())
                {
                    case KEY_N:
                        if (IMEState.isYunMuStatus(nowState))
                        {
                            keysMean[i] = 'n';
                        }
                        else
                        {
                            keysMean[i] = keyInfo.getKeyInfo()[0];
                        }
                        break;
                    case KEY_G:
                        if (IMEState.isYunMuStatus(nowState))
                        {
                            keysMean[i] = 'g';
                        }
                        else
                        {
                            keysMean[i] = keyInfo.getKeyInfo()[0];
                        }
                        break;
                    case KEY_SH:
                        if (nowState == STATUS_SH)
                        {
                            keysMean[i] = 'h';
                        }
                        else
                        {
                            keysMean[i] = keyInfo.getKeyInfo()[0];
                        }
                        break;
                    case KEY_I:
                        if (nowState == STATUS_SH)
                        {
                            keysMean[i] = 'h';
                        }
                        else if (nowState == STATUS_SHANDYUN && len > 1)
                        {
                            // A lone KEY_I or KEY_U in STATUS_SHANDYUN keeps its own first char,
                            // which getTranformToPYStructure then looks up as a ShengMu.
                            keysMean[i] = 'i';
                        }
                        else if (nowState == STATUS_LIANHUA)
                        {
                            keysMean[i] = 'i';
                        }
                        else
                        {
                            keysMean[i] = keyInfo.getKeyInfo()[0];
                        }
                        break;
                    case KEY_U:
                        if (nowState == STATUS_SH)
                        {
                            keysMean[i] = 'h';
                        }
                        else if (nowState == STATUS_SHANDYUN && len > 1)
                        {
                            keysMean[i] = 'u';
                        }
                        else if (nowState == STATUS_LIANHUA)
                        {
                            keysMean[i] = 'u';
                        }
                        else
                        {
                            keysMean[i] = keyInfo.getKeyInfo()[0];
                        }
                        break;
                    case KEY_YU1:
                        if (nowState == STATUS_SH)
                        {
                            keysMean[i] = 'h';
                        }
                        else
                        {
                            keysMean[i] = keyInfo.getKeyInfo()[0];
                        }
                        break;
                    default:
                        keysMean[i] = keyInfo.getKeyInfo()[0];
                        break;
                }
            }
            return keysMean;
        }

        /// <summary>
        /// Rejects in STATUS_SH and STATUS_NIL, and rejects a buffer of three or more keys. With
        /// one key, some structure in the first key's group must have the new char at index 1. With
        /// two keys, the new char must follow the second key at index 2. Failing that, a match at
        /// index 1 removes the second key, so addKey leaves [first, new].
        /// </summary>
        private bool isPossibleYunMu(IKeyInfo yunButton)
        {
            if (IMEState.getInstance().getStatus() == STATUS_SH || IMEState.getInstance().getStatus() == STATUS_NIL)
            {
                return false;
            }
            UnitStructure[] possiblePYstructrues = getPossiblePYstructrues();
            if (possiblePYstructrues == null)
            {
                return false;
            }
            char keyType = yunButton.getKeyInfo()[0];
            if (getKeys().size() == 1)
            {
                foreach (UnitStructure structure in possiblePYstructrues)
                {
                    if (structure.getStructure().Length > 1 && structure.getStructure()[1] == keyType)
                    {
                        return true;
                    }
                }
                return false;
            }
            if (getKeys().size() == 2)
            {
                foreach (UnitStructure structure in possiblePYstructrues)
                {
                    if (structure.getStructure().Length > 2 && structure.getStructure()[1] == getKeys().get(1).getKeyInfo()[0] && structure.getStructure()[2] == keyType)
                    {
                        return true;
                    }
                }
                foreach (UnitStructure structure in possiblePYstructrues)
                {
                    if (structure.getStructure().Length > 1 && structure.getStructure()[1] == keyType)
                    {
                        // Removed without reanalysis. The caller then adds the new key through
                        // addKey, which reanalyses the buffer.
                        getKeys().remove();
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the first PYInformation.YunMu group whose first structure starts with the first
        /// buffered key's char, or null if no group matches.
        /// </summary>
        private UnitStructure[] getPossiblePYstructrues()
        {
            foreach (UnitStructure[] structures in PYInformation.YunMu)
            {
                if (structures[0].getStructure()[0] == getKeys().get(0).getKeyInfo()[0])
                {
                    return structures;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes a key and reanalyses the shorter buffer, which stores a new structure and
        /// requests words when it matches. The status is not recomputed.
        /// </summary>
        private void removeKey()
        {
            getKeys().remove();
            analysisKeys();
        }

        public PinYinOrBiHuaVectors getPinYinOrBiHuaVectors()
        {
            return pinYinOrBiHuaVectors;
        }

        public void setPinYinOrBiHuaVectors(PinYinOrBiHuaVectors pinYinOrBiHuaVectors)
        {
            this.pinYinOrBiHuaVectors = pinYinOrBiHuaVectors;
        }

        public virtual PinYinOrBiHuaVectors getPyVectorsClone()
        {
            // Returns null here. A subclass has to override it to provide a copy.
            return null;
        }

        public Keys getKeys()
        {
            return keys;
        }

        public void setKeys(Keys keys)
        {
            // The status and middlePY are not recomputed for the new buffer.
            this.keys = keys;
        }

        /// <summary>
        /// Clears the vectors, the shared IMEState and middlePY. The key buffer is left as is;
        /// resetInputStatus is the method that empties it.
        /// </summary>
        public virtual void clearInputInfo()
        {
            pinYinOrBiHuaVectors.clear();
            IMEState.Clear();
            middlePY = null;
        }

        public bool isHavingPinYins()
        {
            return pinYinOrBiHuaVectors.size() > 0;
        }

        /// <summary>
        /// Uses the first one or two counted BiHua positions, taken from the end of the vectors.
        /// For example, size 5 and counter 3 read entries 2 and 3. A counter of 0 returns null.
        /// </summary>
        public IBiHuaFilter getFisrtZiFilter()
        {
            int zixing = pinYinOrBiHuaVectors.getBiHuaCounter();
            if (zixing == 0) { 
                return null;
            }
            char firstFind = pinYinOrBiHuaVectors.get(pinYinOrBiHuaVectors.size() - zixing).getBiHua().getStore(); 
            if (zixing == 1)
            {
                return new BiHuaFilterImp(firstFind);
            }
            else
            {
                char secondFind = pinYinOrBiHuaVectors.get(pinYinOrBiHuaVectors.size() - zixing + 1).getBiHua().getStore();
                return new BiHuaFilterImp(firstFind, secondFind);
            }
        }

        /// <summary>
        /// Needs more than two BiHua entries, so it does not use the entries taken by the first
        /// filter. A counter of 3 filters on the last entry only; 4 or more use the last two. For
        /// example, size 6 and counter 4 read entries 4 and 5, while the first filter reads 2 and
        /// 3.
        /// </summary>
        public IBiHuaFilter getLastZiFilter()
        {
            int zixing = pinYinOrBiHuaVectors.getBiHuaCounter();
            if (zixing <= 2) {
                return null;
            }
            char firstFind = pinYinOrBiHuaVectors.get(pinYinOrBiHuaVectors.size() - 1).getBiHua().getStore();
            if (zixing == 3)
            {
                return new BiHuaFilterImp(firstFind);
            }
            else
            {
                return new BiHuaFilterImp(pinYinOrBiHuaVectors.get(pinYinOrBiHuaVectors.size() - 2).getBiHua().getStore(), firstFind);
            }
        }

        /// <summary>
        /// Words are requested only when the vectors report the BiHua structure as stored. Being
        /// async void, the caller cannot await the query hand-off.
        /// </summary>
        public async void inputBiHuaStruture(UnitStructure biHua)
        {
            if (getPinYinOrBiHuaVectors().inputBiHuaStruture(biHua))
            {
                await putSomeWordsToPool();
            }
        }
    }
}
