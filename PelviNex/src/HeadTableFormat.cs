/*
 * Names the six slot positions of a header table that holds outgoing command data: two command
 * codes, the destination ID, the projector type and two reply command codes.
 */
namespace PelviNex
{
    /*===================================================================*/
    /*  テーブルヘッダ定義(送信データ格納用)                             */
    /*===================================================================*/
    enum HeadTableFormat {
        Command1                    = 0,    /* コマンドコード1			*/
        Command2                    = 1,    /* コマンドコード2			*/
        PjConnectID                 = 2,    /* 通信先ID					*/
        PjType                      = 3,    /* PJ種別					*/
        AckCommand1                 = 4,    /* 返答コマンド1			*/
        AckCommand2                 = 5,    /* 返答コマンド2			*/
        /// <summary>
        /// Equals the number of slots listed above it (six), so it can serve as the header table
        /// length.
        /// </summary>
        MaxHeadTableFormat          = 6     /* 最大フォーマット数		*/
    }
}
