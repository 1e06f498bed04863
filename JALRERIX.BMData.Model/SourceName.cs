namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// Integer values are stored in BaseQueryLog.Source and LoginUserService.Source, so renumbering
    /// breaks saved rows.
    /// </summary>
    public enum SourceName
    {
        /// <summary>
        /// 本机
        /// </summary>
        本机 = -1,
        /// <summary>
        /// 龙团
        /// </summary>
        龙团 = 1,
        /// <summary>
        /// Values mix small codes such as 1 to 10 with four-digit ones; each must stay unique.
        /// </summary>
        JT = 1340,
        YJ = 2,
        /// <summary>
        /// 爰金_黑瞳
        /// </summary>
        爰金_黑瞳 = 2001,
        /// <summary>
        /// Order in the file is not numeric; look up by value, not position.
        /// </summary>
        JALRERIX = 3,
        YM = 1380,
        星河 = 1370,
        深南 = 4,
        HX = 5,
        ZC = 6,
        YY = 7,
        必安 = 8,
        北溟历史 = 33,
        HT = 9,
        BK = 10,
        /// <summary>
        /// 人民银行
        /// </summary>
        人民银行 = 1000,
        /// <summary>
        /// Codes from 1000 upward are spaced by 10 with the odd value 5 used for a variant, such as
        /// 1025 after 1020.
        /// </summary>
        NCIIC = 1010,
        普惠有家 = 1015,
        有数金服 = 1020,
        有数金服_飞贷 = 1025,
        华源 = 1030,
        银联 = 1040,
        海鑫溟数 = 1050,
        中荣 = 1060,
        拍拍贷 = 1070,
        贝尔塔 = 1080,
        国信万源 = 1090,
        神州微融 = 1110,
        /// <summary>
        /// 航聚
        /// </summary>
        航聚 = 1120,
        /// <summary>
        /// 闪银
        /// </summary>
        闪银 = 1130,
        /// <summary>
        /// 三零
        /// </summary>
        三零 = 1140,
        /// <summary>
        /// CFCA
        /// </summary>
        CFCA = 1150,
        /// <summary>
        /// 上海爰金
        /// </summary>
        上海爰金 = 1160,
        /// <summary>
        /// 上海爰金强化人像
        /// </summary>
        上海爰金_人像 = 1165,
        /// <summary>
        /// 信联
        /// </summary>
        信联 = 1170,
        /// <summary>
        /// 和实信
        /// </summary>
        和实信 = 1180,
        /// <summary>
        /// 新颜
        /// </summary>
        新颜 = 1190,
        /// <summary>
        /// 万达
        /// </summary>
        万达 = 1200,
        /// <summary>
        /// Variant of 万达 at 1205, following the 5-offset rule.
        /// </summary>
        万达_海鑫 =1205,
        中胜 = 1210,
        /// <summary>
        /// 北溟数据 
        /// </summary>
        北溟数据 =1220,
        /// <summary>
        /// 1360 sits out of order among the 1230s; check for clashes before adding a value.
        /// </summary>
        ZT = 1360,
        腾讯 = 1230,
        腾讯_测试 = 1235,
        图睿 = 1240,
        阿里 =1250,
        数尊_海鑫 =1270,
        数尊_北溟 = 1275,
        诚成嘉和 =1280,
        中胜信用=1290,
        敬众 =1300,
        敬众_爰金 =1305,
        易道博识 =1310,
        考拉 =1320,
        卫城 =1330,
        国政通 =1390,
        公安一所 = 1400,
        ZXJK = 1410,
        HXZS = 1420,
        /// <summary>
        /// The two highest codes sit above 10000, apart from the rest.
        /// </summary>
        位坤商务 =10100,
        快钱 = 10110
    }
}
