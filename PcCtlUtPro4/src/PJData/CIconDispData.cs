/*
 * Holds the display state for one icon: connection, dummy and standby flags, a private copy of a
 * bitmap, a monitor ID and group IDs, the monitor grid layout, an error icon index, and flags for
 * bulk multi-monitor settings. The Image setter is where ownership happens. It disposes the bitmap
 * it held, then stores a new Bitmap built from the assigned image. If building that copy throws,
 * it stores a copy of CProjectorData.DefaultImage instead. Copy transfers every field from another
 * instance and routes the image through that setter, so each instance keeps its own bitmap, and
 * Dispose releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace PJData
{
    /// <summary>
    /// アイコン表示用データ
    /// </summary>
    public class CIconDispData : IDisposable
    {
        /// <summary>
        /// Only stored, exposed and copied here; nothing in this class reads it to change
        /// behaviour.
        /// </summary>
        bool m_isDummy;
        bool m_isConnected;
        System.Drawing.Bitmap m_image;
        string m_monitorID;
        int m_groupID;
        int m_targetGroupID;

        int m_hMonitors;
        int m_vMonitors;
        int m_position;

        bool m_reqMultiSettings;
        bool m_reqMultiSettingsStandby;
        bool m_setMultiSettings;

        /// <summary>
        /// Starts at -1, while every other int field starts at 0, and Copy carries it over as is.
        /// </summary>
        int m_errorIconIndex;

        int m_tileMatrix;

        bool m_isStandby;

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CIconDispData()
        {
            m_isDummy = false;
            m_isConnected = false;
            m_image = null;
            this.m_monitorID = System.String.Empty;
            this.m_groupID = 0;
            this.m_hMonitors = 0;
            this.m_vMonitors = 0;
            this.m_position = 0;
            this.m_reqMultiSettings = false;
            this.m_reqMultiSettingsStandby = false;
            this.m_setMultiSettings = false;
            this.m_errorIconIndex = -1;
            this.m_tileMatrix = 0;
            this.m_isStandby = false;
            this.m_targetGroupID = 0;
        }

        /// <summary>
        /// 後始末
        /// </summary>
        void ReleaseManaged()
        {
            // Disposes the held bitmap but leaves the field pointing at it. A later Image
            // assignment will dispose it again, which Bitmap allows.
            System.IDisposable temp = this.m_image;
            if (temp != null)
            {
                temp.Dispose();
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        void ReleaseUnmanaged()
        {
            // Does the same work as ReleaseManaged, so either Dispose path frees the bitmap.
            System.IDisposable temp = this.m_image;
            if (temp != null)
            {
                temp.Dispose();
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        public void Copy(CIconDispData src)
        {
            // A null source is ignored and leaves every field unchanged.
            if (src != null)
            {
                m_isDummy = src.m_isDummy;
                this.m_isConnected = src.m_isConnected;
                // This uses the property rather than the field. The old bitmap is disposed, and
                // this instance gets its own copy of the source's image instead of sharing the
                // object. If the source has no image, this instance ends up with none.
                this.Image = src.m_image;
                this.m_monitorID = src.m_monitorID;
                this.m_groupID = src.m_groupID;
                this.m_hMonitors = src.m_hMonitors;
                this.m_vMonitors = src.m_vMonitors;
                this.m_position = src.m_position;
                this.m_reqMultiSettings = src.m_reqMultiSettings;
                this.m_reqMultiSettingsStandby = src.m_reqMultiSettingsStandby;
                this.m_setMultiSettings = src.m_setMultiSettings;
                this.m_errorIconIndex = src.m_errorIconIndex;
                this.m_tileMatrix = src.m_tileMatrix;
                this.m_isStandby = src.m_isStandby;
                this.m_targetGroupID = src.m_targetGroupID;
            }
        }

        #endregion

        /// <summary>
        /// The bool accessors in this class carry U1 marshalling, so across interop each value
        /// travels as a single byte.
        /// </summary>
        public bool IsDummy
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isDummy; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isDummy = value; }
        }
        public bool IsConnected
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isConnected; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isConnected = value; }
        }
        public System.Drawing.Bitmap Image
        {
            get { return m_image; }
            set
            {
                // The previous bitmap is disposed before anything else. Assigning the same bitmap
                // that is already held would therefore dispose it before it is copied.
                System.IDisposable temp = this.m_image;
                if (temp != null)
                {
                    temp.Dispose();
                }
                // Cleared first, so a null value or a failed copy and fallback leaves the property
                // returning null rather than a disposed bitmap.
                m_image = null;
                if (value != null)
                {
                    try
                    {
                        // Copies the pixels into a new Bitmap owned by this instance, so the
                        // caller can keep or dispose the object it passed in.
                        m_image = new System.Drawing.Bitmap((System.Drawing.Image)value);
                    }
                    catch (System.Exception)
                    {
                        // Any exception while copying falls back to a fresh copy of the shared
                        // default image. If that default is null too, Image stays null.
                        if (CProjectorData.DefaultImage != null)
                        {
                            m_image = new System.Drawing.Bitmap(CProjectorData.DefaultImage);
                        }
                    }
                }
            }
        }
        public string MonitorID
        {
            get { return m_monitorID; }
            set { m_monitorID = value; }
        }
        /// <summary>
        /// HMonitors, VMonitors and Position are plain stored integers and are not checked against
        /// each other. For example, 2 and 2 with Position 3 is kept exactly as given.
        /// </summary>
        public int HMonitors
        {
            get { return m_hMonitors; }
            set { m_hMonitors = value; }
        }
        public int VMonitors
        {
            get { return m_vMonitors; }
            set { m_vMonitors = value; }
        }
        public int Position
        {
            get { return m_position; }
            set { m_position = value; }
        }
        /// <summary>
        /// モニター数と配置を一括設定要求がある場合はtrue
        /// </summary>
        public bool ReqMultiSettingsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_reqMultiSettings; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_reqMultiSettings = value; }
        }
        /// <summary>
        /// 待機表示時のモニター数と配置を一括設定要求がある場合はtrue
        /// </summary>
        public bool ReqMultiSettingsStandbyEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_reqMultiSettingsStandby; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_reqMultiSettingsStandby = value; }
        }
        /// <summary>
        /// モニター数と配置を一括設定可能であればtrue
        /// </summary>
        public bool SetMultiSettingsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_setMultiSettings; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_setMultiSettings = value; }
        }
        public int ErrorIconIndex
        {
            get { return m_errorIconIndex; }
            set { m_errorIconIndex = value; }
        }
        /// <summary>
        /// GroupID and TargetGroupID are separate values, both starting at 0. Setting one never
        /// updates the other.
        /// </summary>
        public int GroupID
        {
            get { return m_groupID; }
            set { m_groupID = value; }
        }

        public int TargetGroupID 
        {
            get { return m_targetGroupID; }
            set { m_targetGroupID = value; }
        }
        /// <summary>
        /// Starts at 0 and has no range check. Copy transfers it with the rest of the layout.
        /// </summary>
        public int TileMatrix
        {
            get { return m_tileMatrix; }
            set { m_tileMatrix = value; }
        }
        /// <summary>
        /// プロジェクターの待機表示中であればtrueを返します。
        /// </summary>
        public bool IsStandby
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isStandby; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isStandby = value; }
        }

        #region IDisposable メンバ

        // 実際の後始末処理の実装
        protected virtual void Dispose(
           [MarshalAs(UnmanagedType.U1)]  bool disposing)
        {
            //入力(false)はデストラクタからの呼び出しを示す。
            //入力(true)はユーザープログラムからの呼び出しを示す。
            if (disposing)
            {//ユーザープログラムから

                //ここに、マネージドリソースの後始末処理を記述します。
                ReleaseManaged();
            }
            else
            {//デストラクタから
                //ここで、アンマネージリソースの後始末処理を行います。
                ReleaseUnmanaged();
            }
        }

        //コード解析の警告 CA1063　Disposeインターフェースの実装について
        //「Dispose(Boolean)の後に GC.SuppressFinalize(object) を呼び出す」という警告です。
        public void Dispose()
        {
            // Always passes true, so ReleaseManaged runs. The bitmap is freed immediately, not
            // left to finalization.
            this.Dispose(true);
            //ファイナライズキューからエントリが削除された場合、このオブジェクトに対するFinalize()メソッドは実行されません。
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
