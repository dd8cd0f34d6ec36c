/*
 * Builds SQLite query text that looks up candidate words in table ci and single characters in
 * table zi, from input vectors that the constructor converts once into a QueryInfoStructure.
 * getBuildCommandList inspects that structure and collects, in priority order, static builder
 * delegates from the fields at the end of the class. getCommandList invokes each delegate through
 * generateSQLCommond, which appends an ORDER BY, a LIMIT and a semicolon, and drops any builder
 * that returned null. The builders combine conditions on the sheng, yun and spe columns, using
 * equality, glob where '?' marks an unknown position, or a string range. The result list is an
 * instance field cleared on every call, so a list returned earlier by getBuildCommandList is
 * emptied and refilled by the next call.
 */
using FenroRa; using System; using System.Collections.Generic; using System.Linq; using System.Text; namespace LorreTia { public class SQLCommander : SQLCommanderBase { /**
		 * 按照语句的类型区分语句们,用于处理多音字的情况
		 */
		private QueryInfoStructure info;
		/**
		 * 先把所有可能的语句准备好
		 */
		public SQLCommander(PinYinOrBiHuaVectors vectors) { info = QueryInfoStructure.toQueryInformation(vectors); } private List<Func<QueryInfoStructure, StringBuilder>> result = new List<Func<QueryInfoStructure, StringBuilder>>(8);
        /**
		 * 生成要用到的sql语句们的文本，每条按字词一行的最多数目限制
		 */
        public override List<string> getCommandList() { return getBuildCommandList().Select(func => generateSQLCommond(func, MAX_ONE_WORDLINE_NUMBER)).Where(command => command != null).ToList(); }
        /**
		 * 生成要用到的sql语句们
		 * 
		 * @return
		 */
        public List<Func<QueryInfoStructure, StringBuilder>> getBuildCommandList() { result.Clear(); if (info.getIndex() != -1) {
                // Order of additions is the order of the final queries. When info has an index
                // (not -1), the 截取优先 builders run on the copy made by generateToNewByIndex, and
                // index > 0 selects the ci table while index 0 selects zi. Otherwise, length > 1
                // selects ci. The spe-only query is added only when the pinyin is incomplete. The
                // no-initial query is added only for multi-character input with an unknown initial
                // inside. The blur query uses zi when the vectors sit at index 0 with more than
                // one entry, or when there is exactly one entry. Otherwise it uses ci.
                if (!info.isCompletePYByIndex()) { if (info.getIndex() > 0) { result.Add(工具_对词库截取优先特征码查询); } else { result.Add(工具_对字库截取优先特征码查询); } } if (info.getIndex() > 0) { result.Add(工具_对词库截取优先非特征码查询); } else { result.Add(工具_对字库截取优先非特征码查询); } } else { if (!info.isCompletePY()) { if (info.length() > 1) { result.Add(工具_对词库作特征码查询); } else { result.Add(工具_对字库作特征码查询); } } if (info.getShengInfo().isUnknowInside() && info.length() > 1) { result.Add(工具_对词库作无声母查询); } if (info.length() > 1) { result.Add(工具_对词库等长度查询); } else { result.Add(工具_对字库等长度查询); } } if (FenroRa.BlurPinYins.HasBlur()) { var vectors = info.getPinYinOrBiHuaVectors(); var current = vectors.getIndex(); var size = vectors.size(); if (current == 0 && size > 1 || size == 1) { result.Add(工具_对字库作模糊音查询); } else { result.Add(工具_对词库作模糊音查询); } } int biHuaNumberTemp = info.getBiHuaNumber(); if (biHuaNumberTemp > 2) { // it's beyond the length.
                // A stroke count above 2 returns here and skips the shorter-length queries. A
                // count of 0 adds the beyond-length query, which generateSQLCommond limits to 5
                // rows. The ci shorter-length query needs at least three characters, and the zi
                // variants need at least two. The zi no-initial variant goes before the plain zi
                // variant, and only when the first initial is unknown and the first yun character
                // passes isInDependenceYun.
                return result; } if (biHuaNumberTemp == 0) { result.Add(超长度查询); } if (info.length() > 2) { result.Add(工具_对词库作不等长度查询); } if (info.length() > 1) { var y = info.getYunInfo().getString()[0]; if (info.getShengInfo().isUnknowAt(0) && PYInformation.isInDependenceYun(y)) { result.Add(工具_对字库作不等长度无声母查询); } result.Add(工具_对字库作不等长度查询); } return result; } /**
		 * 生成词库模糊音查询语句，注意list内的每一项实际上代表的是一个词语或者一个字[isForCi表示是一个词语]
		 * 
		 * @param list
		 * @return
		 */
        private static StringBuilder getBlurPinYinCommandForCi(List<PinYinOrBiHuaVectors> list) { return getBlurPinYinCommand(list, SELECT_FROM_CI_WHERE); } /**
		 * 生成字库模糊音查询语句，注意list内的每一项实际上代表的是一个词语或者一个字[isForCi表示是一个词语]
		 * 
		 * @param list
		 * @return
		 */
        private static StringBuilder getBlurPinYinCommandForZi(List<PinYinOrBiHuaVectors> list) { return getBlurPinYinCommand(list, SELECT_FROM_ZI_WHERE); } /**
		 * 生成模糊音查询语句，注意list内的每一项实际上代表的是一个词语或者一个字
		 * 
		 * @param list
		 * @param sqlHead
		 * @return
		 */
        private static StringBuilder getBlurPinYinCommand(List<PinYinOrBiHuaVectors> list, string sqlHead) {
			// 生成拼音查询语句
			StringBuilder temp = new StringBuilder(sqlHead); InfoUnit shengMuInfoUnitTemp = new InfoUnit(); InfoUnit yunMuInfoUnitTemp = new InfoUnit(); int tempLength = 64; // 预防sql本身已经给出了数字太大会导致卡顿的问题
			// At most 65 list entries are used, because tempLength counts 64 down to 0 before the
			// post-decrement test fails at -1. For each entry, the inner loop takes getIndex()+1
			// pinyins; for example, index 1 uses the first two. Both units are cleared per entry,
			// so every entry yields its own parenthesised sheng/yun condition. theFirst puts " or
			// " between conditions but not before the first. The callers return null for an empty
			// list before reaching here.
			bool theFirst = false; foreach (var te in list) { if (tempLength-- < 0) { break; } shengMuInfoUnitTemp.clear(); yunMuInfoUnitTemp.clear(); var loop = te.getIndex(); foreach (var pinYin in te.getVector()) { if (loop-- < 0) { break; } shengMuInfoUnitTemp.appandInfo(pinYin.getShengMu()); yunMuInfoUnitTemp.appandInfo(pinYin.getYunMu()); } if (theFirst) { temp.Append(" or "); } theFirst = true; appendShengYunCondition(temp, shengMuInfoUnitTemp, yunMuInfoUnitTemp, shengMuInfoUnitTemp.ToString(), yunMuInfoUnitTemp.ToString()); } return temp;
		} public QueryInfoStructure Info { get { return info; } set { info = value; } }
        /**
		 * 获取对辞库进行不等长度、上下音和谐的查询语句
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getShortLengthCommandForCiku(QueryInfoStructure info) { // 注意，在外部已经保证了strs的长度大于等于2
			// maxNumber is half the spe string length, so a spe string of length 8 gives 4. The
			// loop drops i trailing characters for i from 1 to maxNumber-2. With a four-letter
			// sheng string and maxNumber 4, this tries prefixes of length 3 and then 2. The yun
			// prefix is cut to the same length as the sheng prefix. maxNumber 3 with index 1
			// returns null, and the caller then discards this query.
			var shengString = info.getShengInfo().ToString(); var yunString = info.getYunInfo().ToString(); var specialsString = info.getSpecialString().ToString(); StringBuilder temp = new StringBuilder(SELECT_FROM_CI_WHERE); StringBuilder temp1 = new StringBuilder(); string tempShengString, tempYunString; var index = info.getIndex(); var maxNumber = specialsString.Length >> 1; if (maxNumber == 3 && index == 1) { return null; } var theFirst = true; for (var i = 1; i < maxNumber - 1; i++) { tempShengString = shengString.Substring(0, shengString.Length - i); tempYunString = yunString.Substring(0, shengString.Length - i); // 注意，第几个是多音字不能为0
				// A prefix whose length equals index+1 is skipped. The full InfoUnits are passed
				// only for their all-unknown checks, while the truncated strings become the
				// compared values. Alternatives are joined with " or " inside the single WHERE.
				if (tempShengString.Length == index + 1) { continue; } if (theFirst) { theFirst = false; } else { temp1.Append(" or "); } appendShengYunCondition(temp1, info.getShengInfo(), info.getYunInfo(), tempShengString, tempYunString); } temp.Append(temp1.ToString()); return temp;
		}
        /**
		 * 获取对字库进行不等长度、上下音和谐的查询语句
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getShortLengthCommandForZiku(QueryInfoStructure info) { // 理论上，只有超过一个字才会调用这个函数，在外部已经保证了strs的长度大于等于2
			// Index 0 returns null so generateSQLCommond drops the query. Otherwise only the first
			// character's sheng and yun are matched in zi, so a multi-character input is offered
			// single characters for its first syllable.
			if (info.getIndex() == 0) { return null; } var shengString = info.getShengInfo().ToString(); var yunString = info.getYunInfo().ToString(); StringBuilder temp = new StringBuilder(SELECT_FROM_ZI_WHERE); StringBuilder temp1 = new StringBuilder(); string tempShengString = shengString.Substring(0, 1), tempYunString = yunString.Substring(0, 1); appendShengYunCondition(temp1, info.getShengInfo(), info.getYunInfo(), tempShengString, tempYunString); temp.Append(temp1.ToString()); return temp;
		}
        /**
		 * 获取对单字库进行如下查询：相比于字库中的单字，少了声母，但上下音和谐。
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getShortLengthCommandAndNoShengForZiku(QueryInfoStructure info) { // 理论上，只有超过一个字才会调用这个函数，在外部已经保证了strs的长度大于等于2
			// Same index-0 guard as the zi shorter-length query. The sheng column is compared with
			// the literal '0', and yun with the first yun character only.
			if (info.getIndex() == 0) { return null; } var yunString = info.getYunInfo().ToString(); StringBuilder temp = new StringBuilder(SELECT_FROM_ZI_WHERE); string tempYunString = yunString.Substring(0, 1); temp.Append(string.Format(" sheng ='0' and yun ='{0}' ", tempYunString)); return temp;
		}
        /**
		 * 
		 * 该方法保证了至多有两个结果
		 * 
		 * @param stringBuilder
		 * @param shengInfo
		 * @param yunInfo
		 * @param shengCondition
		 * @param yunCondition
		 */
        private static void appendShengYunCondition(StringBuilder stringBuilder, InfoUnit shengInfo, InfoUnit yunInfo, string shengCondition, string yunCondition) { StringBuilder temp1 = new StringBuilder(" ("); var done = appendShengCondition(shengInfo, temp1, shengCondition); appendYunCondition(yunInfo, temp1, yunCondition, done); temp1.Append("') "); stringBuilder.Append(temp1); }
        /**
		 * 在原有的字符串上面添加根据韵生成的条件,保证至多两个
		 * 
		 * @param info
		 * @param stringBuilder
		 * @param tempYunString
		 * @param done
		 */
        private static void appendYunCondition(InfoUnit info, StringBuilder stringBuilder, string tempYunString, bool done) { if (info.isAllUnknow()) { return; } if (done) { stringBuilder.Append("' and "); } if (tempYunString.Contains("?")) { stringBuilder.Append(" yun glob '"); } else { stringBuilder.Append(" yun ='"); } stringBuilder.Append(tempYunString); }
        /**
		 * 在原有的字符串上面添加根据声生成的条件,只可能添加一个
		 * 
		 * @param info
		 * @param stringBuilder
		 * @param tempShengString
		 */
        private static bool appendShengCondition(InfoUnit info, StringBuilder stringBuilder, string tempShengString) { if (info.isAllUnknow()) { return false; } if (tempShengString.Contains("?")) { stringBuilder.Append(" sheng glob '"); } else { stringBuilder.Append(" sheng ='"); } stringBuilder.Append(tempShengString); return true; }
        /**
		 * 在固定长度的辞库字库中查询
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getBeyondLengthCommand(QueryInfoStructure info) { var shengInfo = info.getShengInfo(); var yunInfo = info.getYunInfo(); var shengString = shengInfo.ToString(); var yunString = yunInfo.ToString(); var specialString = info.getSpecialString().ToString(); StringBuilder temp = new StringBuilder(SELECT_FROM_CI_WHERE); StringBuilder shengTemp = new StringBuilder(); StringBuilder yunTemp = new StringBuilder(); if (shengInfo.isUnknowInside()) { shengTemp.Append(" sheng glob '").Append(shengString).Append("?*"); } else { shengTemp.Append(" sheng >'").Append(shengString).Append("' and sheng <'").Append(SQLCommanderBase.getUpString(shengString)); } if (yunInfo.isUnknowInside()) { yunTemp.Append(" yun glob '").Append(yunString).Append("?*"); } else { yunTemp.Append(" yun >'").Append(yunString).Append("' and yun <'").Append(SQLCommanderBase.getUpString(yunString)); } if (shengString[0] == '?') { temp.Append(yunTemp); if (!shengInfo.isAllUnknow()) { temp.Append("' and").Append(shengTemp); } } else { temp.Append(shengTemp); if (!yunInfo.isAllUnknow()) { temp.Append("' and").Append(yunTemp); } } if (!info.isCompletePY()) { temp.Append("' and spe != '").Append(specialString); } temp.Append("'"); return temp;
		}
        /**
		 * 对辞库进行查询，声母不为0，等长度，上下音和谐，声母不完整，声母中参杂着问好
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getNoShengMuCommandForCi(QueryInfoStructure info) { return getNoShengMuCommandForZi(info); } private static StringBuilder getNoShengMuCommandForZi(QueryInfoStructure info) {
			// 获取声母韵母和特征码
			var shengString = info.getShengInfo().ToString(); var yunString = info.getYunInfo().ToString(); var specialString = info.getSpecialString().ToString(); StringBuilder temp = new StringBuilder(SELECT_FROM_ZI_WHERE); if (info.length() > 1) { temp.Clear(); temp.Append(SELECT_FROM_CI_WHERE); } // 修正声母中的问号
			// For each position, a '?' initial whose yun character passes isInDependenceYun is
			// replaced by PYInformation.empty.store. That position then matches the stored
			// no-initial value instead of globbing any initial. glob is used only if a '?' is
			// still left after this pass. The table is chosen here, because
			// getNoShengMuCommandForCi just delegates: ci for more than one character, otherwise
			// zi. Rows whose spe equals the input's spe string are always excluded.
			StringBuilder temp1 = new StringBuilder(); for (var i = 0; i < shengString.Length; i++) { if (shengString[i] == '?' && PYInformation.isInDependenceYun(yunString.ToCharArray()[i]) == true) { temp1.Append(PYInformation.empty.store); continue; } temp1.Append(shengString.ToCharArray()[i]); } shengString = temp1.ToString(); if (shengString.Contains("?")) { temp.Append(" sheng glob '").Append(shengString); } else { temp.Append(" sheng = '").Append(shengString); } temp.Append("' and "); if (info.getYunInfo().isUnknowInside()) { temp.Append(" yun glob '").Append(yunString).Append("' "); } else { temp.Append("yun ='").Append(yunString).Append("' "); } temp.Append(" and spe != '").Append(specialString).Append("'"); return temp;
		}
        /**
		 * 对辞库进行查询，声母长度等长度，上下音和谐，声母不完整
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getSameLengthCommandForCi(QueryInfoStructure info) { return getSameLegthCommand(info, SELECT_FROM_CI_WHERE); }
        /**
		 * 对字库进行查询，声母长度等长度，上下音和谐，声母不完整
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getSameLengthCommandForZi(QueryInfoStructure info) { return getSameLegthCommand(info, SELECT_FROM_ZI_WHERE); }
        /**
		 * 
		 * 对字库进行查询，声母长度等长度，上下音和谐，声母不完整
		 * 
		 * @param info
		 * @param preString
		 * @return
		 */
        private static StringBuilder getSameLegthCommand(QueryInfoStructure info, string shengString, string yunString, string sqlHead) { StringBuilder temp1 = new StringBuilder(); StringBuilder temp2 = new StringBuilder(); StringBuilder temp = new StringBuilder(sqlHead); // 声母有问号，就用模糊查询
			// Each fragment ends with its quote still open. The joining code closes it with "'
			// and", and the two-argument overload closes the last one.
			if (info.getShengInfo().isUnknowInside()) { temp1.Append(" sheng glob '"); } else { temp1.Append(" sheng ='"); } temp1.Append(shengString); // 韵母有问号，就用模糊查询
			// When the sheng string starts with '?', the yun condition comes first, and the sheng
			// condition follows only if some initial is known. Otherwise the sheng condition comes
			// first, and yun follows unless it is all unknown. For example, sheng "b?" and yun
			// "ao" give " sheng glob 'b?' and yun ='ao'" after the closing quote is added. The
			// two-argument overload adds the spe exclusion only for incomplete pinyin.
			if (info.getYunInfo().isUnknowInside()) { temp2.Append(" yun glob '"); } else { temp2.Append(" yun ='"); } temp2.Append(yunString); if (shengString != null && shengString.Length != 0 && shengString[0] == '?') { temp.Append(temp2); if (!info.getShengInfo().isAllUnknow()) { temp.Append("' and").Append(temp1); } } else { temp.Append(temp1); if (!info.getYunInfo().isAllUnknow()) { temp.Append("' and").Append(temp2); } } return temp; } private static StringBuilder getSameLegthCommand(QueryInfoStructure info, string sqlHead) { var shengString = info.getShengInfo().ToString(); var yunString = info.getYunInfo().ToString(); var specialString = info.getSpecialString().ToString(); StringBuilder temp = getSameLegthCommand(info, shengString, yunString, sqlHead); if (!info.isCompletePY()) { temp.Append("' and spe != '").Append(specialString); } temp.Append("'"); return temp; }
        /**
		 * 按照指定格式书写sql语句
		 * 
		 * @param info
		 * @return
		 */
        private static StringBuilder getSpecialCommandForZi(QueryInfoStructure info) { return getSpecialCommand(info, SELECT_FROM_ZI_WHERE); } private static StringBuilder getSpecialCommand(QueryInfoStructure info, string sqlHead) { var specialString = info.getSpecialString().ToString(); StringBuilder temp = new StringBuilder(sqlHead); temp.Append("spe='").Append(specialString).Append("'"); return temp; } private static StringBuilder getSpecialCommandForCi(QueryInfoStructure info) { return getSpecialCommand(info, SELECT_FROM_CI_WHERE); }
        /**
		 * 
		 * @param cikuName
		 * @param isDesc
		 * @return
		 */
        public static StringBuilder getSelectCommandOrderByFre(string cikuName, bool isDesc) { StringBuilder temp = new StringBuilder("select * from "); temp.Append(cikuName).Append(" group by string order by fre"); if (isDesc) { temp.Append(" desc;"); } else { temp.Append(" asc;"); } return temp; }
        /**
		 * 生成一条SQL语句
		 * 
		 * @param command
		 * @param limitNum
		 * @return
		 */
        public string generateSQLCommond(Func<QueryInfoStructure, StringBuilder> command, int limitNum) {
			// 操作
			StringBuilder temp = command.Invoke(info); if (temp == null) { return null; } var orderbystr = command == 工具_对词库作不等长度查询 ? ORDER_BY_STR_AND_FRE : ORDER_BY_FRE; return temp.Append(orderbystr).Append(LIMIT).Append(command == 超长度查询 ? 5 : limitNum).Append(END).ToString();
		} public const string ORDER_BY_STR_AND_FRE = " order by length(str) desc , fre desc ", ORDER_BY_FRE = "  order by fre desc "; const string END = ";", LIMIT = " limit "; string getLimitSQLCommand(StringBuilder temp) { temp.Append(ORDER_BY_FRE); temp.Append(LIMIT).Append(MAX_ONE_WORDLINE_NUMBER).Append(END); return temp.ToString(); }
        /**
		 * 按顺序搜索
		 */
        private static Func<QueryInfoStructure, StringBuilder> 超长度查询 = getBeyondLengthCommand; private static Func<QueryInfoStructure, StringBuilder> 工具_对字库作不等长度查询 = getShortLengthCommandForZiku; // 注意点,字库无限长度+不等长度查询
		/// <summary>
		/// generateSQLCommond and isForZiCommand identify builders by delegate equality against
		/// these same static field instances. The 截取优先 lambdas trim the structure with
		/// generateToNewByIndex before building. The blur lambdas return null when
		/// analyzeBlurPinYin finds no variants, and generateSQLCommond then drops that query.
		/// FOR_ZI is declared below these fields. Static initializers run in textual order, so
		/// moving FOR_ZI above them would fill it with nulls.
		/// </summary>
		private static Func<QueryInfoStructure, StringBuilder> 工具_对字库作不等长度无声母查询 = getShortLengthCommandAndNoShengForZiku; private static Func<QueryInfoStructure, StringBuilder> 工具_对词库作不等长度查询 = getShortLengthCommandForCiku; private static Func<QueryInfoStructure, StringBuilder> 工具_对字库作特征码查询 = getSpecialCommandForZi; private static Func<QueryInfoStructure, StringBuilder> 工具_对词库作特征码查询 = getSpecialCommandForCi; private static Func<QueryInfoStructure, StringBuilder> 工具_对字库作无声母查询 = getNoShengMuCommandForZi; private static Func<QueryInfoStructure, StringBuilder> 工具_对词库作无声母查询 = getNoShengMuCommandForCi; private static Func<QueryInfoStructure, StringBuilder> 工具_对字库等长度查询 = getSameLengthCommandForZi; private static Func<QueryInfoStructure, StringBuilder> 工具_对词库等长度查询 = getSameLengthCommandForCi; private static Func<QueryInfoStructure, StringBuilder> 工具_对字库截取优先特征码查询 = (QueryInfoStructure infoStructure) => getSpecialCommandForZi(infoStructure.generateToNewByIndex()); private static Func<QueryInfoStructure, StringBuilder> 工具_对词库截取优先特征码查询 = (QueryInfoStructure infoStructure) => getSpecialCommandForCi(infoStructure.generateToNewByIndex()); private static Func<QueryInfoStructure, StringBuilder> 工具_对字库截取优先非特征码查询 = (QueryInfoStructure infoStructure) => getSameLengthCommandForZi(infoStructure.generateToNewByIndex()); private static Func<QueryInfoStructure, StringBuilder> 工具_对词库截取优先非特征码查询 = (QueryInfoStructure infoStructure) => getSameLengthCommandForCi(infoStructure.generateToNewByIndex()); private static Func<QueryInfoStructure, StringBuilder> 工具_对词库作模糊音查询 = (QueryInfoStructure infoStructure) => { var blurPinYInQueryInfos = BlurPinYInQueryInfo.analyzeBlurPinYin(infoStructure.getPinYinOrBiHuaVectors()); if (blurPinYInQueryInfos.Count == 0) { return null; } return getBlurPinYinCommandForCi(blurPinYInQueryInfos); };
        /**
		 * 对字库进行模糊音查询
		 */
        private static Func<QueryInfoStructure, StringBuilder> 工具_对字库作模糊音查询 = (QueryInfoStructure infoStructure) => { var blurPinYInQueryInfos = BlurPinYInQueryInfo.analyzeBlurPinYin(infoStructure.getPinYinOrBiHuaVectors()); if (blurPinYInQueryInfos.Count == 0) { return null; } return getBlurPinYinCommandForZi(blurPinYInQueryInfos); };
        /**
		 * 对字库进行的查询
		 */
        private static Func<QueryInfoStructure, StringBuilder>[] FOR_ZI = new Func<QueryInfoStructure, StringBuilder>[] { 工具_对字库作不等长度查询, 工具_对字库作特征码查询, 工具_对字库作无声母查询, 工具_对字库等长度查询, 工具_对字库截取优先特征码查询, 工具_对字库截取优先非特征码查询, 工具_对字库作模糊音查询, 工具_对字库作不等长度无声母查询 }; public static bool isForZiCommand(Func<QueryInfoStructure, StringBuilder> command) { foreach (Func<QueryInfoStructure, StringBuilder> turn in SQLCommander.FOR_ZI) { if (turn == command) { return true; } } return false; }
        /**
		 * 拼音可能的字最多汉字数
		 */
        public const int MAX_ONE_WORDLINE_NUMBER = 20; public const string SELECT_FROM_CI_WHERE = @"select  * from ci where ", SELECT_FROM_ZI_WHERE = @"select  * from zi where "; const int MAX_WORD_NUMBER = 512;
    }
}
