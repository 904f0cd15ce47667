/*
 * Hands out device IDs from 0 to 2047 to PjControl objects and tracks which IDs are in use.
 * Connect creates a PjControl and registers it through AddDevice, which takes the lowest free ID,
 * stores the object in the ports table and subscribes DeletePort to its ExternalFinalizer event.
 * Connect then opens the connection, and on failure releases the ID and disposes the object.
 * DeletePort only clears the in-use flag and lowers Count.
 */
using System;


namespace PelviNex
{
    /// <summary>
    /// PjControlを管理するマネージャ
    /// </summary>
    public class PjManager
    {
        /// <summary>エラーコード</summary>
        public enum ERROR_CODE
        {
            EC_CONNECTERROR = 3,      // プロジェクタとの通信に失敗

            EC_DEVICECOUNT = 2,       // デバイスカウント領域確保失敗

            EC_CREATEDEVICE = 1,      // PjControlオブジェクト生成失敗

            /// <summary>
            /// Any nonzero code means Connect failed and handed back null.
            /// </summary>
            EC_NONE = 0,              // 異常なし
        };

        /// <summary>デバイスIDの最大値</summary>
        private const int F_MAX_DEV_ID = 2047;

        #region アトリビュート

        /// <summary>デバイスID利用可能フラグ</summary>
        private bool[] blDevIdUsed;

        /// <summary>制御ポート管理テーブル</summary>
        private object[] ports;
        /// <summary>
        /// Number of IDs marked in use; AddDevice raises it and DeletePort lowers it.
        /// </summary>
        private int count;
        #endregion アトリビュート

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PjManager()
        {
            count = 0;
            // In a new instance ports is still null, so both tables of 2048 entries are built on
            // every construction.
            if (ports == null) {
                object[] localPorts = new object[F_MAX_DEV_ID + 1];
                ports = localPorts;
                localPorts.Initialize();

                blDevIdUsed = new bool[F_MAX_DEV_ID + 1];
            }
            // New bool arrays start false already; this loop sets every flag to false explicitly.
            for (int i = 0; i <= F_MAX_DEV_ID; i++) blDevIdUsed[i] = false;
        }

        #endregion コンストラクタ
        #region パブリック関数

        /// <summary>
        /// 制御ポートを追加し、プロジェクタと通信ポートを開く
        /// </summary>
        /// <param name="dstId">接続機器ID</param>
        /// <param name="type">通信種別</param>
        /// <param name="name">IPアドレス または COM#</param>
        /// <param name="number">ポート番号 または ボーレート</param>
        /// <param name="blocking">プロジェクタからの戻り待ち時間の指定</param>
        /// <param name="control">制御インスタンス</param>
        /// <param name="noBaudCheck">ボーレートのチェックを行わない場合はtrue</param>
        /// <returns>エラーコード</returns>
        public ERROR_CODE Connect(byte dstId, DeviceType type, String name, String number,
                                  bool blocking, ref PjControl control, bool noBaudCheck)
        {
            // Locking the manager means two concurrent Connect calls cannot both pick the same
            // free ID.
            lock (this)
            {
                PjControl control_p = null;
                ERROR_CODE ret = ERROR_CODE.EC_NONE;

                try
                {
                    control_p = new PjControl();
                }
                catch (Exception)
                {
                    control_p = null;
                    // Returns before control is assigned, so the caller's variable keeps its
                    // earlier value here.
                    return ERROR_CODE.EC_CREATEDEVICE;
                }

                // The ID is reserved before the connection is opened; if opening fails, DeletePort
                // frees it again.
                int devId = this.AddDevice(control_p);
                if (devId < 0)
                {
                    control_p.Dispose();
                    control_p = null;
                    ret = ERROR_CODE.EC_DEVICECOUNT;        // デバイスカウント領域が空いていない状態
                }
                else if (control_p.Connect(dstId, type, name, number, blocking, noBaudCheck) != 0)
                {
                    // If Dispose also raises ExternalFinalizer, the second DeletePort call finds
                    // the flag already cleared and changes nothing.
                    this.DeletePort(devId);
                    control_p.Dispose();
                    control_p = null;
                    ret = ERROR_CODE.EC_CONNECTERROR;       // 接続失敗
                }

                // control receives null on every failure path after construction, otherwise the
                // connected object.
                control = control_p;
                return (ret);
            }
        }

        public ERROR_CODE Connect(byte dstId, DeviceType type, String name, String number,
                                  bool blocking, ref PjControl control)
        {
            // Uses false for noBaudCheck, so this overload does not skip the baud rate check.
            return (Connect(dstId, type, name, number, blocking, ref control, false));
        }

        /// <summary>
        /// 登録中の制御ポート数
        /// </summary>
        public int Count
        {
            get { return count; }
        }

        #endregion パブリック関数
        #region プライベート関数

        /// <summary>
        /// 制御ポートのデバイスIDを取得し、ポートを開く
        /// </summary>
        /// <param name="projector">制御クラス</param>
        /// <returns>0以上で利用可能なデバイスid. -1で登録失敗</returns>
        private int AddDevice(PjControl projector)
        {
            int devId;

            // Scans upward for the lowest free ID; with 0 and 2 in use and 1 freed, the scan
            // returns 1.
            for (devId = 0; devId <= F_MAX_DEV_ID; devId++)
            {
                if (blDevIdUsed[devId] == false) break;
            }

            // When no flag is free the loop ends with devId at 2048, which fails the upper-bound
            // test and gives -1.
            if ((devId == -1) || (devId > F_MAX_DEV_ID)) return -1;

            projector.DeviceID = devId;
            ports.SetValue(projector, devId);		// ポート管理テーブルに制御クラスを登録
            // Lets the PjControl free its own ID through DeletePort when it raises
            // ExternalFinalizer.
            projector.ExternalFinalizer += new PjControl.ExternalFinalizerDelegate(DeletePort);
            blDevIdUsed[devId] = true;

            count++;
            return (devId);
        }

        /// <summary>
        /// 未使用のデバイスIDを取得する
        /// </summary>
        /// <returns>利用可能なデバイスID, -1でエラー</returns>
        private int GetUnusedDevId()
        {
            int ret_devid;

            // Same lowest-free scan as AddDevice, but it only reports the ID and reserves nothing.
            for (ret_devid = 0; ret_devid <= F_MAX_DEV_ID; ret_devid++)
            {
                if (blDevIdUsed[ret_devid] == false) break;
            }

            if (ret_devid > F_MAX_DEV_ID) return -1;

            return (ret_devid);
        }

        /// <summary>
        /// 制御ポートを削除する
        /// </summary>
        /// <param name="devid">制御クラスのデバイスID</param>
        private void DeletePort(int devid)
        {
            // The uint cast turns negatives into huge values, so one comparison rejects both; -1
            // becomes 4294967295.
            if ((uint)devid <= F_MAX_DEV_ID) {
                // Checking the flag first keeps Count from dropping twice for the same ID.
                if (blDevIdUsed[devid]) {
                    blDevIdUsed[devid] = false;
                    count--;
                }
            }
        }
        #endregion プライベート関数
    }
}
