/*
 * Drives a projector over a PjDevice connection by building binary command frames, sending them
 * and checking the replies, then handing reply bytes back as status values. The methods that talk
 * to the projector reset m_LastError to NOERROR before calling PjProtocolProc, because its return
 * value is the code left in m_LastError. PjProtocolProc frames a HeadTable row with a length byte,
 * payload and checksum in the shared Transbuff, sends it through Transfer and reads the reply into
 * the shared Resbuff, from which callers pick fields at fixed offsets before the next command
 * overwrites it. SendCommand bypasses the table with command number -1, and its caller-built frame
 * is checked by Receive and AnaResbuff instead. Connect saves the device parameters so Reconnect
 * and the RS-232C baud probe can reopen the same device, and disposal disconnects and reports the
 * device ID through ExternalFinalizer.
 */
using System;
using System.Data;
using System.Text;

namespace PelviNex
{
//
//Project Name		:NECプロジェクター制御ライブラリ
//Function Name		:PjControler
//Function Outline	:NECプロジェクター制御ライブラリのクラスを制御します
//


/// <summary>
///プロジェクター制御クラス
/// </summary>
public partial class PjControl : IDisposable {
  public delegate void SendEventHandler(byte[] cmd, int size);
  public delegate void ResponseEventHandler(byte[] cmd, int size);
  public delegate void ConnectedEventHandler();
  /// <summary>
  /// Progress is reported as value out of max; the methods here use max 128 with steps such as 0,
  /// 32, 64, 96 and 128.
  /// </summary>
  public delegate void ProgressEventHandler(int value, int max);
  public delegate void ErrorEventHandler(PjException e);
  /// <summary>
  /// Signature of ExternalFinalizer, which Dispose and PjControl_OnDelete raise with m_nDeviceID
  /// after disconnecting.
  /// </summary>
  public delegate void ExternalFinalizerDelegate(int devid);

  /// <summary>
  /// Transmit and receive buffers shared by every command; 4101 bytes bounds both the frames
  /// PjProtocolProc builds and the raw length SendCommand accepts. Resbuff holds only the latest
  /// reply, so any field must be read before the next command is sent.
  /// </summary>
  private byte[] Transbuff = new byte[4101];
  private byte[] Resbuff = new byte[4101];
  private int m_nDeviceID;
  /// <summary>
  /// Number of valid reply bytes in Resbuff; reset to 0 at the start of each receive and set only
  /// when a reply is accepted (on the raw path also on a NAK). SendCommand copies exactly this many
  /// bytes.
  /// </summary>
  private int m_ResbuffCount;
  private PjDevice m_device;
  /// <summary>
  /// Connection parameters saved by Connect so Reconnect and CheckSerialBaudrate can reopen the
  /// same device; m_number is replaced by the baud rate that answered the probe.
  /// </summary>
  private DeviceType m_type;
  private string m_name;
  private string m_number;
  private bool m_blocking;
  /// <summary>
  /// Boxed DateTime set after each send attempt in PjProtocolProc; it stays null until the first
  /// command goes out.
  /// </summary>
  private System.ValueType m_LastAccessDateTime;
  private long m_SendInterval;
  private int m_RepeatReconnectCount;
  /// <summary>
  /// Error state of the last operation; PjProtocolProc returns its Code, so 0 means success. It
  /// must never be null because PjProtocolProc and Receive read its Code.
  /// </summary>
  private PjException m_LastError;

  /// <summary>
  /// Raised by the _OnDevice forwarders when PjDevice raises the matching event.
  /// </summary>
  public event SendEventHandler OnSend;
  public event ResponseEventHandler OnResponse;
  public event ConnectedEventHandler OnConnected;
  public event ErrorEventHandler OnError;
  public event ProgressEventHandler OnProgress;
  public event ExternalFinalizerDelegate ExternalFinalizer;

  /// <summary>
  /// Adds the first Len bytes into a byte, letting the sum wrap modulo 256; for example 0xF0 plus
  /// 0x20 gives 0x10. PjProtocolProc uses it both to append the checksum to an outgoing frame and
  /// to verify the last byte of a reply.
  /// </summary>
  private byte CheckSumCal(byte[] Buff, short Len){
    int i;
    byte Sum = 0;

    i = 0;
    while(i < Len){
      Sum = (byte)(Buff[i] + Sum);
      ++i;
    }
    return Sum;
  }


  /// <summary>
  /// Short form used by the queries: it always waits for and checks a reply.
  /// </summary>
  private int PjProtocolProc(CMD_INDEX tablenum, int datalen, byte[] data, int timeout)
  {
    return PjProtocolProc(tablenum, datalen, data, timeout, true);
  }

  /// <summary>
  /// 要求のヘッダ行（HeadTableFormatの並び: コマンド1, コマンド2, 通信先ID, PJ種別, 返答コマンド1, 返答コマンド2）。
  /// 行の順はCMD_INDEXの順。NAK応答は返答コマンド1に0x80を立てたもの。
  /// </summary>
  private static readonly byte[,] HeadTable = new byte[(int)CMD_INDEX.CMD_END, (int)HeadTableFormat.MaxHeadTableFormat] {
    {0x02,0x00,0,0,0x22,0x00}, {0x02,0x01,0,0,0x22,0x01}, {0x02,0x03,0,0,0x22,0x03}, {0x02,0x10,0,0,0x22,0x10},
    {0x02,0x11,0,0,0x22,0x11}, {0x02,0x12,0,0,0x22,0x12}, {0x02,0x13,0,0,0x22,0x13}, {0x02,0x14,0,0,0x22,0x14},
    {0x02,0x15,0,0,0x22,0x15}, {0x03,0x10,0,0,0x23,0x10}, {0x00,0xC0,0,0,0x20,0xC0}, {0x03,0x04,0,0,0x23,0x04},
    {0x03,0x05,0,0,0x23,0x05}, {0x00,0xB0,0,0,0x20,0xB0}, {0x03,0x8A,0,0,0x23,0x8A}, {0x00,0xC4,0,0,0x20,0xC4},
    {0x00,0x88,0,0,0x20,0x88}, {0x03,0x70,0,0,0x23,0x70}, {0x03,0x71,0,0,0x23,0x71}, {0x03,0x72,0,0,0x23,0x72},
    {0x03,0x73,0,0,0x23,0x73}, {0x03,0x74,0,0,0x23,0x74}, {0x03,0x75,0,0,0x23,0x75}, {0x00,0x81,0,0,0x20,0x81},
    {0x03,0x60,0,0,0x23,0x60}, {0x03,0x61,0,0,0x23,0x61}, {0x03,0x62,0,0,0x23,0x62}, {0x03,0x63,0,0,0x23,0x63},
    {0x00,0x85,0,0,0x20,0x85}, {0x03,0x95,0,0,0x23,0x95}, {0x00,0xD0,0,0,0x20,0xD0}, {0x00,0xD1,0,0,0x20,0xD1},
    {0x03,0xB1,0,0,0x23,0xB1}, {0x03,0x06,0,0,0x23,0x06}, {0x00,0xD2,0,0,0x20,0xD2}, {0x03,0x76,0,0,0x23,0x76},
    {0x03,0x64,0,0,0x23,0x64}, {0x03,0x80,0,0,0x23,0x80}, {0x03,0x81,0,0,0x23,0x81}, {0x03,0x82,0,0,0x23,0x82},
    {0x03,0x96,0,0,0x23,0x96}, {0x00,0xBF,0,0,0x20,0xBF}
  };

  /// <summary>
  /// コマンドを送信し、応答を受信バッファに受ける。
  /// 番号-1は呼び出し元のフレームをそのまま送り、応答はAnaResbuffで解析する。
  /// それ以外はヘッダ行、データ長、データ、チェックサムを送り、同じ形の応答(データは5バイト目から)を検査する。
  /// </summary>
  private int PjProtocolProc(CMD_INDEX tablenum, int datalen, byte[] data, int timeout, bool response)
  {
    int len;
    int Ret;
    int i;
    byte[] rest;

    // Number -1 is the raw path of SendCommand: the caller's bytes are copied unchanged, with no
    // header or checksum added, and datalen must not exceed the 4101-byte Transbuff.
    if(tablenum == (CMD_INDEX)(-1)){
      Array.Copy(data, Transbuff, datalen);
      len = datalen;
    }
    else{
      // Copies the header columns that precede AckCommand1 from the command's HeadTable row, then
      // puts the payload length in byte 4 and the payload from byte 5. For datalen 1 the frame is
      // the header, 1, the data byte and a checksum at index 6 over bytes 0 to 5, seven bytes in
      // all. The length is stored as a single byte.
      for(i = 0; i < (int)HeadTableFormat.AckCommand1; i++)
        Transbuff[i] = HeadTable[(int)tablenum, i];
      Transbuff[4] = (byte)datalen;
      if(datalen > 0)
        Array.Copy(data, 0, Transbuff, 5, datalen);
      len = datalen + 5;
      Transbuff[len] = CheckSumCal(Transbuff, (short)len);
      len++;
    }
    // A failed send or a send-only call returns at once; the result is the code already in
    // m_LastError, which is why callers reset it to NOERROR first.
    Ret = Transfer(len);
    m_LastAccessDateTime = DateTime.Now;
    if(Ret < 0 || !response)
      return (int)m_LastError.Code;
    // Raw frames have no HeadTable row, so their reply is read and checked by Receive and
    // AnaResbuff instead of the framed check below.
    if(tablenum == (CMD_INDEX)(-1))
      return Receive(tablenum, timeout, true);

    m_ResbuffCount = 0;
    // Reads the fixed 5-byte reply header first; byte 4 is the payload length, so the second read
    // asks for that many bytes plus the checksum. For Resbuff[4] = 3 it reads 4 more bytes, and
    // the checksum at index 8 is compared with the sum of bytes 0 to 7.
    Ret = m_device.Receive(Resbuff, 5, timeout, false);
    if(Ret == 5){
      rest = new byte[Resbuff[4] + 1];
      Ret = m_device.Receive(rest, rest.Length, timeout, false);
      if(Ret == rest.Length){
        Array.Copy(rest, 0, Resbuff, 5, Ret);
        len = Resbuff[4] + 5;
        // Checks run in order: checksum, then a NAK reply (first byte equal to the expected reply
        // byte with 0x80 set, whose error pair at bytes 5 and 6 goes through NakCode), then a
        // mismatch of either reply command byte. Only a reply passing all three sets
        // m_ResbuffCount.
        if(Resbuff[len] != CheckSumCal(Resbuff, (short)len))
          m_LastError = new PjException(PjException.ErrorCode.CMDSUMERROR, "コマンドのサム値が不一致です。");
        else if(Resbuff[0] == (HeadTable[(int)tablenum, (int)HeadTableFormat.AckCommand1] | 0x80))
          m_LastError = new PjException(NakCode(Resbuff[5], Resbuff[6]), "NAKコマンドを受信しました。");
        else if(Resbuff[0] != HeadTable[(int)tablenum, (int)HeadTableFormat.AckCommand1] || Resbuff[1] != HeadTable[(int)tablenum, (int)HeadTableFormat.AckCommand2])
          m_LastError = new PjException(PjException.ErrorCode.RECEIVEDCMDERROR, "送受信コマンドが非対応(フォーマット不一致)です。");
        else
          m_ResbuffCount = len + 1;
        return (int)m_LastError.Code;
      }
    }
    // A short read with no device error is reported as a receive timeout; a negative count takes
    // the device's own error.
    if(Ret >= 0)
      m_LastError = new PjException(PjException.ErrorCode.RXTIMEOUT, "受信タイムアウトが発生しました。");
    else
      m_LastError = m_device.LastError;
    return (int)m_LastError.Code;
  }

  /// <summary>
  /// NAK応答のエラー番号(上位, 下位)をエラーコードにする。例: 02h 03h は NAK_INSTANDBY。
  /// </summary>
  private static PjException.ErrorCode NakCode(byte err1, byte err2)
  {
    // Base code for each NAK class in err1 from 0 to 5; the code is base minus err2. Classes 6 and
    // 7 map to their reserved codes and anything higher to NAK_EXTRAERROR. An err2 beyond the
    // class range, 0x12 for class 2 and 8 otherwise, maps to a catch-all code: err1 1 with err2 10
    // gives -110 - 9 = -119, and err1 2 with err2 0x20 gives -120 - 19 = -139.
    int[] bases = { -100, -110, -120, -140, -150, -160 };
    if(err1 >= bases.Length)
      return (err1 == 6) ? PjException.ErrorCode.NAK_RESERVED6XX : (err1 == 7) ? PjException.ErrorCode.NAK_RESERVED7XX : PjException.ErrorCode.NAK_EXTRAERROR;
    if(err2 > ((err1 == 2) ? 0x12 : 8))
      return (PjException.ErrorCode)(bases[err1] - ((err1 == 2) ? 19 : 9));
    return (PjException.ErrorCode)(bases[err1] - err2);
  }

  /// <summary>
  /// RS-232Cのボーレートを高い方から順に試し、稼動確認に応答したボーレートを返す。応答がなければnull。
  /// </summary>
  private string CheckSerialBaudrate(byte dstId)
  {
    // Tried from fastest to slowest; the first rate at which the device opens and answers a
    // running-sense request within 1000 ms is returned. The port is closed before each reopen
    // because Open is called on the same device object.
    string[] rates = { "38400", "19200", "9600", "4800" };
    byte[] data = null;
    foreach(string rate in rates){
      if(m_device.IsConnected)
        m_device.Close();
      if(m_device.Open(m_type, m_name, rate, m_blocking) != 0)
        continue;
      // Cleared so the probe's return value reflects this attempt and not an error left by an
      // earlier rate.
      m_LastError = new PjException(PjException.ErrorCode.NOERROR);
      if(PjProtocolProc(CMD_INDEX.CMD_RUNNING_SENSE, 0, data, 1000, true) == 0)
        return rate;
    }
    return null;
  }

  /// <summary>
  /// 送信バッファのコマンドをデバイスへ送信する
  /// </summary>
  /// <param name="len">送信長</param>
  private int Transfer(int len)
  {
    int Ret;
    PjDevice dev;

    // m_LastError takes the device error only when there is one, so a clean send keeps whatever
    // the caller set, normally NOERROR. The return value is the device's Send result, negative on
    // failure.
    Ret = m_device.Send(Transbuff, (short)len);
    dev = m_device;
    if(dev.LastError.Code != PjException.ErrorCode.NOERROR)
      m_LastError = dev.LastError;
    return Ret;
  }

  /// <summary>
  /// デバイスから応答を受信し、残りの受信データを読み捨てる
  /// </summary>
  /// <param name="tablenum">コマンド番号</param>
  /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  /// <param name="FrameFlg">応答フレームを解析する場合＝true</param>
  private int Receive(CMD_INDEX tablenum, int timeout, bool FrameFlg)
  {
    int Count;
    int Ana;
    byte[] Trash;
    int TrashCount;
    int Rest;
    PjDevice dev;
    int Limit;
    int TrashLimit;
    int Now;
    PjException KeepError;
    byte[] buff;

    m_ResbuffCount = 0;
    // When the device already holds an error, nothing is read and 0 is returned with
    // m_ResbuffCount left at 0.
    if(m_device.LastError.Code != PjException.ErrorCode.NOERROR)
      return 0;

    // Limit is the absolute tick deadline and Rest the time left, clamped to 0 so a negative
    // timeout does not reach the device.
    Limit = Environment.TickCount + timeout;
    Rest = Limit - Environment.TickCount;
    if(Rest < 0)
      Rest = 0;

    buff = Resbuff;
    // Reads up to the whole buffer, leaving it to the device to use FrameFlg to decide where a
    // frame ends.
    Count = m_device.Receive(buff, buff.Length, Rest, FrameFlg);
    if(Count != 0){
      if(Count > 0){
        // Extra bytes after the reply are discarded so they cannot be taken as the start of the
        // next reply: the first drain waits up to 300 ms, and if anything arrives, zero-timeout
        // reads continue while data keeps coming for up to 100 ms more. The device error is saved
        // beforehand and restored afterwards so a drain timeout does not become the command's
        // error.
        Trash = new byte[4101];
        dev = m_device;
        KeepError = dev.LastError;
        TrashCount = dev.Receive(Trash, Trash.Length, 300, false);
        Now = Environment.TickCount;
        if(TrashCount > 0){
          TrashLimit = Now + 100;
          do {
            Array.Clear(Trash, 0, Trash.Length);
            TrashCount = m_device.Receive(Trash, Trash.Length, 0, false);
          } while(Environment.TickCount <= TrashLimit && TrashCount > 0);
        }
        m_device.LastError = KeepError;

        if(FrameFlg){
          // AnaResbuff returns 0 for a good reply, 1 for a format mismatch and -100 or lower for a
          // coded reply. A mismatch after the deadline is reported as a timeout, before it as a
          // command mismatch. A coded reply becomes m_LastError but its bytes stay available
          // through m_ResbuffCount.
          Ana = AnaResbuff(tablenum);
          if(Ana == 0)
            m_ResbuffCount = Count;
          else if(Ana == 1){
            if(Limit < Environment.TickCount)
              m_LastError = new PjException(PjException.ErrorCode.RXTIMEOUT, "受信タイムアウトが発生しました。");
            else
              m_LastError = new PjException(PjException.ErrorCode.RECEIVEDCMDERROR, "送受信コマンドが非対応(フォーマット不一致)です。");
          }
          else if(Ana <= -100){
            m_LastError = new PjException((PjException.ErrorCode)Ana, "NAKコマンドを受信しました。");
            m_ResbuffCount = Count;
          }
        }
        else
          m_ResbuffCount = Count;
      }
      else
        m_LastError = m_device.LastError;
    }
    // A count of 0 changes nothing, so the caller gets the code already in m_LastError and no
    // bytes.
    return (int)m_LastError.Code;
  }

  /// <summary>
  /// 受信バッファの応答フレームを解析する
  /// </summary>
  /// <param name="tablenum">コマンド番号</param>
  /// <returns>0：正常 1：フォーマット不一致 負数：NAK応答</returns>
  private int AnaResbuff(CMD_INDEX tablenum)
  {
    byte[] res;
    byte[] trans;
    byte[] LenText;
    int Ret = 1;
    int Kind;
    int Len;
    int i;
    byte Sum = 0;
    byte Expected;
    bool Check = false;

    LenText = new byte[2];
    // Only raw frames from SendCommand are analysed; a table command always gets 1.
    if(tablenum != (CMD_INDEX)(-1))
      return 1;

    res = Resbuff;
    trans = Transbuff;
    // The reply must repeat the first two sent bytes and carry a length byte one more than the
    // sent one, e.g. sent 0x41 expects 0x42 (66). That length selects the reply kind: bytes 8 and
    // 9 either give a status code (-501, -502, -503) or allow the framed payload check, and
    // lengths other than 66, 68 and 70 leave the result at 1.
    if(trans[0] == res[0] && trans[1] == res[1]){
      Expected = (byte)(trans[4] + 1);
      if(res[4] == Expected){
        Kind = Expected;
        switch(Kind){
        case 66:
          if(res[8] == 66 && res[9] == 69)
            Ret = -502;
          else
            Check = true;
          break;
        case 68:
        case 70:
          if(res[8] == 48 && res[9] == 48)
            Check = true;
          else if(res[8] == 48 && res[9] == 49)
            Ret = -503;
          else
            Ret = -501;
          break;
        default:
          break;
        }

        // The payload check needs byte 7 equal to 2 and reads a length from the two ASCII hex
        // digits in bytes 5 and 6; a pair that is not hex makes Convert.ToInt32 throw. For the
        // digits 1 and A the length is 26, so byte 32 must be 3, the XOR of bytes 1 to 32 must
        // equal byte 33, and byte 34 must be 13 for the result to be 0.
        if(Check && res[7] == 2){
          LenText[0] = res[5];
          LenText[1] = Resbuff[6];
          Len = Convert.ToInt32(new ASCIIEncoding().GetString(LenText), 16);
          res = Resbuff;
          if(res[Len + 6] == 3){
            Len = Len + 7;
            i = 1;
            while(i < Len){
              Sum = (byte)(res[i] ^ Sum);
              ++i;
            }
            if(res[i] == Sum && res[i + 1] == 13)
              Ret = 0;
          }
        }
      }
    }
    return Ret;
  }

  private void _OnDeviceErrorHandle(PjException e)
  {
  }

  private void _OnDeviceSendHandle(byte[] cmd, int size)
  {
      // Forwards device notifications to this object's subscribers, skipping the call when none is
      // attached.
      if (OnSend != null) OnSend(cmd, size);
  }

  private void _OnDeviceResponseHandle(byte[] cmd, int size)
  {
      if (OnResponse != null) OnResponse(cmd, size);
  }

  private void _OnDeviceConnectedHandle()
  {
      if (OnConnected != null) OnConnected();
  }

  private void _OnDeviceProgressHandle(int value, int max)
  {
      if (OnProgress != null) OnProgress(value, max);
  }


  /// <summary>
  /// デバイスID参照・設定プロパティ
  /// </summary>
  public int DeviceID
  {
    // Only stored here and passed to ExternalFinalizer when the object is disposed.
    get { return m_nDeviceID; }
    set { m_nDeviceID = value; }
  }

  /// <summary>
  /// デバイスの接続確認プロパティ
  /// </summary>
  /// <remarks>TRUE：接続確認 FALSE：未接続</remarks>
  public bool IsConnected
  {
    get {
      PjDevice dev;
      dev = m_device;
      if(dev == null)
        return false;
      return dev.IsConnected;
    }
  }

  /// <summary>
  /// コマンド応答待ち方式プロパティ
  /// </summary>
  /// <remarks>コマンド応答待ち方式の取得ができる。TRUE：ブロック FALSE：ノンブロック</remarks>
  public bool IsBlocking
  {
    get {
      PjDevice dev;
      dev = m_device;
      if(dev == null)
        return false;
      return dev.IsBlocking;
    }
  }

  /// <summary>
  /// デバイス経由の送信済みコマンドの有無プロパティ
  /// </summary>
  public bool IsWrote
  {
    get {
      PjDevice dev;
      dev = m_device;
      if(dev == null)
        return false;
      return dev.IsWrote;
    }
  }

  /// <summary>
  /// 最終エラー参照プロパティ
  /// </summary>
  public PjException LastError
  {
    get { return m_LastError; }
  }


  /// <summary>
  /// 最終アクセス時間参照プロパティ
  /// </summary>
  public ValueType LastAccessDateTime
  {
    // Holds a boxed DateTime, or null before any command has been sent.
    get { return m_LastAccessDateTime; }
  }

  /// <summary>
  /// ホスト送信間隔を設定プロパティ
  /// </summary>
  public long SendInterval
  {
    get { return m_SendInterval; }
    set { m_SendInterval = value; }
  }




  /// コンストラクタ（パブリック）
  ///
  /// @memo
  /// 内部メンバ変数の初期化を行う。
  ///
  /// @return なし
  ///
  public PjControl()
  {
    // The device's events are wired to the forwarders before any Connect, so progress, connect,
    // send and response notifications reach this object's subscribers.
    m_device = new PjDevice();
    m_device.OnProgress += new PelviNex.PjDevice.ProgressEventHandler(this._OnDeviceProgressHandle);
    m_device.OnConnected+= new PelviNex.PjDevice.ConnectedEventHandler(this._OnDeviceConnectedHandle);
    m_device.OnError += new PelviNex.PjDevice.ErrorEventHandler(this._OnDeviceErrorHandle);
    m_device.OnSend += new PelviNex.PjDevice.SendEventHandler(this._OnDeviceSendHandle);
    m_device.OnResponse += new PelviNex.PjDevice.ResponseEventHandler(this._OnDeviceResponseHandle);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // Set here and not read by any method shown.
    m_RepeatReconnectCount = 3;
    m_SendInterval = (int)0;

  }


  /// <summary>
  /// 接続先のプロジェクタのオープンパブリックメンバー関数
  /// </summary>
  /// <param name="dstId">ID番号 defalt=0</param>
  /// <param name="type">デバイスタイプ</param>
  /// <param name="name">デバイスのポートかアドレスをACSII標準文字列で指定</param>
  /// <param name="number">デバイスの番号TCP/IP,UDPの場合ポート番号を10進数文字列で指定</param>
  /// <param name="blocking">真でコマンド送受信ブロック実施　偽でノンブロック動作</param>
  /// <param name="noBaudCheck">非同期シリアル通信（RS-232C）において送受信ボーレートチェックをする場合＝false</param>
  public int Connect(byte dstId, DeviceType type, string name, string number, bool blocking, bool noBaudCheck)
  {
    if(m_device.IsConnected)
      m_LastError = new PjException(PjException.ErrorCode.ALREADYOPENED, "既に接続されているデバイスをオープンしようとしました。");

    if(OnProgress != null) OnProgress(0, 128);
    try{
      string RetBaudrate;
      int Ret;
      // Parameters are kept before opening so Reconnect and CheckSerialBaudrate reuse them.
      m_type = type;
      m_name = name;
      m_number = number;
      m_blocking = blocking;

      Ret = m_device.Open(m_type, m_name, m_number, m_blocking);
      // For RS-232C the initial open is followed by the baud probe unless noBaudCheck is set; a
      // failed probe turns the result into -1, and a successful one stores the answering rate in
      // m_number so Reconnect opens at that rate.
      if(((DeviceType.RS232C_DEV == m_type)) && (false == noBaudCheck))
      {
        // 送受信ボーレートチェック機能実行
        RetBaudrate = CheckSerialBaudrate(dstId);
        if(null == RetBaudrate)
          Ret = -1;
        else
          m_number = RetBaudrate;
      }
      return Ret;
    }
    finally{
      // Whatever path is taken, m_LastError ends up as the device's error.
      m_LastError = m_device.LastError;
      if(m_blocking)
        if(OnProgress != null) OnProgress(0, 128);
    }
  }

  /// <summary>
  /// 接続先のプロジェクタのオープンパブリックメンバー関数
  /// </summary>
  /// <param name="dstId">ID番号 defalt=0</param>
  /// <param name="type">デバイスタイプ</param>
  /// <param name="name">デバイスのポートかアドレスをACSII標準文字列で指定</param>
  /// <param name="number">デバイスの番号TCP/IP,UDPの場合ポート番号を10進数文字列で指定</param>
  /// <param name="blocking">真でコマンド送受信ブロック実施　偽でノンブロック動作</param>
  public int Connect(byte dstId, DeviceType type, string name, string number, bool blocking)
  {
    // This overload always runs the RS-232C baud probe.
    return this.Connect(dstId, type, name, number, blocking, false);
  }


  /// <summary>
  /// 接続先のプロジェクタの再接続を行うメンバー関数（コネクトで指定したワーク流用)
  /// 再接続は、接続先のプロジェクタとの再接続を行う。
  /// </summary>
  public int Reconnect()
  {
    int Ret;
    try{
      if(OnProgress != null) OnProgress(0, 128);
      PjDevice dev;
      dev = m_device;
      // A connected device is closed first; if Close fails its error is returned without trying to
      // reopen. Otherwise the device is reopened with the parameters Connect saved, including any
      // baud rate the probe found.
      if(dev.IsConnected && 0 > dev.Close()){
        Ret = (int)m_device.LastError.Code;
      }
      else{
        if(OnProgress != null) OnProgress(64, 128);
        Ret = m_device.Open(m_type, m_name, m_number, m_blocking);
      }
    }
    finally{
      m_LastError = m_device.LastError;
      if(m_blocking)
        if(OnProgress != null) OnProgress(128, 128);
    }
    return Ret;
  }

  /// <summary>
  /// 接続中プロジェクタの切断用パブリックメンバー関数
  /// プロジェクターとの回線を切断する。
  /// </summary>
  public int Disconnect()
  {
    if(OnProgress != null) OnProgress(0, 128);
    PjDevice dev;
    dev = m_device;
    // Closing is skipped when not connected, and m_LastError then keeps its value; the method
    // returns 0 either way.
    if(dev.IsConnected){
      dev.Close();
      m_LastError = m_device.LastError;
    }
    if(OnProgress != null) OnProgress(128, 128);
    return 0;
  }

  /// <summary>
  /// ブロッキング制御をキャンセルするパブリックメンバー関数
  /// </summary>
  public int Cancel()
  {
    PjDevice dev;
    dev = m_device;
    // Cancel is only forwarded to a connected device.
    if(dev.IsConnected){
      dev.Cancel();
    }
    return 0;
  }

  /// <summary>
  /// プロジェクタの状態情報の取得を行うメンバー関数
  /// </summary>
  /// <param name="StsPower">電源状態</param>
  /// <param name="StsSignal">信号レベル</param>
  /// <param name="StsPicmute">ピクチャーカットオフ</param>
  /// <param name="StsSndMute">音声カットオフ</param>
  /// <param name="StsOsdMute">OSDメッセージ非表示</param>
  /// <param name="timeout">タイムアウト時間（ミリ秒）</param>
  /// <returns>0：正常 それ以外：エラーコード</returns>
  public unsafe int GetStatus(int *StsPower, int *StsSignal, int *StsPicmute, int *StsSndMute, int *StsOsdMute, int timeout){
    ProgressEventHandler hdr;
    int Ret;
    byte[] data = null;

    hdr = OnProgress;
    if(hdr != null) hdr(0, 128);
    
    m_LastError = new PjException(PjException.ErrorCode.NOERROR);
    // One common-data request supplies every output; a null pointer skips that field, and on
    // failure no output is written.
    Ret = PjProtocolProc(CMD_INDEX.CMD_COMMON_DATA_REQ, 0, data, timeout, true);
    
    hdr = OnProgress;
    if (hdr != null) hdr(64, 128);
    if(Ret == 0){
      if(StsPower != null)
        *StsPower = (Resbuff[8]);
      if (StsSignal != null){
        byte[] tmp;
        int SigPm, SigSm, ProjVer;
        tmp = Resbuff;
        SigPm = tmp[11];
        SigSm = tmp[12];
        // The signal level depends on byte 7: for 0 it combines two bytes, e.g. bytes 11 and 12 of
        // 2 and 3 give 2 + 3 * 5 - 5 = 12; for 1 or 2 it is byte 11 alone; for any other value
        // *StsSignal is left unchanged.
        ProjVer = tmp[7];
        if(ProjVer == 0)
          *StsSignal = SigPm + SigSm * 5 - 5;
        else if((1 <= ProjVer) && (ProjVer <= 2))
          *StsSignal = SigPm;
      }

      if(StsPicmute != null)
        *StsPicmute = Resbuff[33];

      if(StsSndMute != null)
        *StsSndMute = Resbuff[34];

      // Reads the same Resbuff, so it must run before any other command is sent.
      if(StsOsdMute != null)
        *StsOsdMute = GetOSDMuteByCommonDataReq();
    }
    
    hdr = OnProgress;
    if (hdr != null) hdr(128, 128);

    return Ret;
  }


  /// <summary>
  /// コモンデータ要求コマンドの応答からOSDメッセージ非表示状態を取得する。
  /// </summary>
  /// <returns>OSDメッセージ非表示状態</returns>
  private byte GetOSDMuteByCommonDataReq()
  {
      byte[] data;
    data = Resbuff;
    {
      byte Ret;
      // The position of the OSD mute byte depends on byte 75 of the common-data reply: 2 or more
      // selects byte 87, lower values byte 35.
      if(data[75] >= 2)
        Ret = data[87];
      else
        Ret = data[35];
      return Ret;
    }
  }


  /// <summary>
  /// プロジェクタの稼動状態情報を取得を行うメンバー関数
  /// </summary>
  /// <param name="StsRunning">プロジェクタの稼動状態</param>
  /// <param name="StsInput">入力状態</param>
  /// <param name="StsConnect">接続状態</param>
  /// <param name="StsExtMode">入力拡張情報</param>
  /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  /// <returns>0：正常 それ以外：エラーコード</returns>
  public unsafe int GetRunningStatus(int* StsRunning, int* StsInput, int* StsConnect, int* StsExtMode, int timeout){
    int Ret;
    ProgressEventHandler del;
    byte[] data = null;

    del = OnProgress;
    if( del != null) del(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);
    Ret = PjProtocolProc(CMD_INDEX.CMD_COMMON_DATA_REQ, 0, data, timeout, true);

    del = OnProgress;
    if (del != null) del(64, 128);

    if(Ret == 0){
      if(StsRunning != null)
        *StsRunning = Resbuff[73];
      // Only the lowest bit of byte 72 is returned, e.g. 5 gives 1.
      if(StsInput != null)
        *StsInput = Resbuff[72] % 2;
      if(StsConnect != null)
        *StsConnect = Resbuff[7];

      if(StsExtMode != null)
      {
        // The extended mode needs a second request, which overwrites Resbuff, so it comes after
        // the other fields are read. Its result becomes the return value, and the output is bit 4
        // of reply byte 5: 0x30 gives (0x30 >> 4) % 2 = 1.
        Ret = PjProtocolProc(CMD_INDEX.CMD_RUNNING_SENSE, 0, data, timeout, true);
        if(Ret == 0)
          *StsExtMode = (Resbuff[5] >> 4) % 2;
      }
    }

    del = OnProgress;
    if (del != null) del(128, 128);
    return Ret;
  }


  /// <summary>
  /// プロジェクタの使用時間情報を取得を行うメンバー関数
  /// </summary>
  public unsafe int GetUsageInformation(int* LampUsage, int* LampWarmTime, int* ProtectTime, int* FilterUsage, int* FilterWarmTime, int *ProjectorUsage, int timeout){
    ProgressEventHandler del;
    byte[] data;
    byte[] data2;
    byte[] Runningstate;
    int Ret;
    bool any;
    byte[] nulldata = null;

    del = OnProgress;
    if (del != null) del(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    data2 = new byte[1];
    data2[0] = 0;
    // The running-sense request is sent first to set a flag used later for the filter time: reply
    // bytes 5, 6 and 7 equal to 04h, 00h and 2. An early return from any step skips the final
    // progress report.
    Ret = PjProtocolProc(CMD_INDEX.CMD_PJ_RUNNING_SENSE_2, 1, data2, timeout, true);
    if(Ret != 0)
      return Ret;
    Runningstate = Resbuff;

    if((Runningstate[5] == 0x04) && (Runningstate[6] == 0x00) && (Runningstate[7] == 2))
      any = true;
    else
      any = false;

    del = OnProgress;
    if (del != null) del(32, 128);

    data2 = new byte[1];
    data2[0] = 0;

    // Each 32-bit time is assembled little-endian from four reply bytes: bytes 5 to 8 of 10h, 27h,
    // 0, 0 give 0x2710 = 10000.
    Ret = PjProtocolProc(CMD_INDEX.CMD_LAMP_INFO_REQ, 1, data2, timeout);
    if (Ret != 0)
      return Ret;
    if(LampUsage != null){
      data = Resbuff;
      *LampUsage = (((((data[8] << 8) | data[7]) << 8) | data[6]) << 8 | data[5]);
    }
    if(LampWarmTime != null){
      data = Resbuff;
      *LampWarmTime = (((((data[16] << 8) | data[15]) << 8) | data[14]) << 8 | data[13]);
    }
    if(ProtectTime != null){
      data = Resbuff;
      *ProtectTime = (((((data[20] << 8) | data[19]) << 8) | data[18]) << 8 | data[17]);
    }

    del = OnProgress;
    if (del != null) del(64, 128);

    // This request replaces the lamp reply in Resbuff, so the lamp fields are read before it is
    // sent.
    Ret = PjProtocolProc(CMD_INDEX.CMD_PJ_INFO_REQ, 0, nulldata, timeout, true);
    if(Ret != 0)
      return Ret;
    if(FilterUsage != null) {   //フィルター通算使用時間
      data = Resbuff;
      *FilterUsage = (((((data[94] << 8) | data[93]) << 8) | data[92]) << 8 | data[91]);
    }
    if(ProjectorUsage != null){ //プロジェクタ 通算使用時間
      data = Resbuff;
      *ProjectorUsage = (((((data[102] << 8) | data[101]) << 8) | data[100]) << 8 | data[99]);
    }

    del = OnProgress;
    if (del != null) del(96, 128);
    if(FilterWarmTime != null){
      // With the flag set the filter warning time is a fixed 360000 and no request is sent.
      // Otherwise codes -100 and -190 give the same fixed value and -101 gives -1 for both filter
      // values, overwriting FilterUsage read above; in these cases m_LastError is cleared and the
      // method still returns 0, while any other error returns at once.
      if(any){
        *FilterWarmTime = 360000;
      } else {
        Ret = PjProtocolProc(CMD_INDEX.CMD_FILTER_WARNTIME_REQ, 0, nulldata, timeout, true);
        if((Ret == -100) || (Ret == -190)){
          *FilterWarmTime = 360000;
          m_LastError = new PjException(PjException.ErrorCode.NOERROR);
        }
        else if(Ret == -101){
          *FilterWarmTime = -1;
          if(FilterUsage != null)
            *FilterUsage = -1;
          m_LastError = new PjException(PjException.ErrorCode.NOERROR);
        }
        else if(Ret != 0)
          return Ret;
        else{
          data = Resbuff;
          *FilterWarmTime = (((((data[12] << 8) | data[11]) << 8) | data[10]) << 8 | data[9]);
        }
      }
    }

    if(OnProgress != null) OnProgress(128, 128);

    // Reaching here means success; errors have returned earlier.
    return 0;
  }



  /// <summary>
  /// プロジェクタ名参照関数
  /// </summary>
  /// <param name="PjName">更新対象の文字列</param>
  /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  /// <returns>0：正常 それ以外：エラーコード</returns>
  public int GetProjectorName(ref byte[] PjName, int timeout){
    int Ret;
    ProgressEventHandler del;
    byte[] data;
    byte[] PjName_data;

    bool any;
    int Pncnt;
    byte[] data_status = null;
    byte[] nulldata = null;

    del = OnProgress;
    if(del != null) del(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);
    data_status = new byte[1];
    data_status[0] = 0;
    // The same running-sense flag as in GetUsageInformation decides availability: when set, -101
    // is returned without asking for the name and m_LastError stays NOERROR.
    Ret = PjProtocolProc(CMD_INDEX.CMD_PJ_RUNNING_SENSE_2, 1, data_status, timeout, true);
    if(Ret != 0)
      return Ret;
    data_status = Resbuff;

    if((data_status[5] == 0x04) && (data_status[6] == 0x00) && (data_status[7] == 2))
      any = true;
    else
      any = false;

    if(any)
      return -101;

    del = OnProgress;
    if (del != null) del(64, 128);

    Ret = PjProtocolProc(CMD_INDEX.CMD_PJ_INFO_REQ, 0, nulldata, timeout, true);
    if(Ret != 0)
      return Ret;

    // The name starts at reply byte 5 and ends at the first zero byte or after 49 bytes, whichever
    // comes first; for bytes 41h 42h 00h the count is 2 and a new 2-byte array replaces PjName.
    Pncnt = 0;
    data = Resbuff;
    while(data[5 + Pncnt] != 0)
    {
      ++Pncnt;
      if(Pncnt >= 49)
        break;
    }
    PjName = new byte[Pncnt];
    PjName_data = PjName;
    Array.Copy(Resbuff, 5, PjName_data, 0, Pncnt);

    if(OnProgress != null) OnProgress(128, 128);

    return 0;
  }


    /// <summary>
    /// 調整値を取得するラッパ。
    /// </summary>
  public unsafe int GetGain2(int GainId, int SubNo, short *Value, short *MaxVal, short *MinVal, int *AdjustSts, int *CenterAct, short *CenterVal, int timeout){
    int Ret;
    byte[] data_sets;
    ProgressEventHandler Propress1;
    byte[] data;
    PjException modify;

    Propress1 = OnProgress;
    if(Propress1 != null)
      Propress1(0, 128);
    
    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // The request payload is the gain number, the sub number and a fixed 1, each truncated to a
    // byte.
    data_sets = new byte[3];
    data_sets[0] = (byte) GainId;
    data_sets[1] = (byte) SubNo;
    data_sets[2] = 1;

    Ret = PjProtocolProc(CMD_INDEX.CMD_GAIN_PARA_REQ_2, 3, data_sets, timeout, true);

    // An unclassified NAK is reported as NAK_RESERVED3XX, keeping the NAK message.
    modify = m_LastError;
    if(modify.Code == PjException.ErrorCode.NAK_EXTRAERROR)
    {
        m_LastError = new PjException(PjException.ErrorCode.NAK_RESERVED3XX, modify.Message);
        Ret = (int)m_LastError.Code;
    }


    if(Ret == 0){
      data = Resbuff;
	  // AdjustSts is 1 only when reply byte 5 is 2. The 16-bit values are little-endian and
	  // signed: bytes FFh FFh give -1.
	  if(AdjustSts != null)
	    *AdjustSts = (data[5] == 2) ? 1 : 0;
      
	  if(Value != null)
        *Value =  (short) ((data[13] << 8) | data[12]);

	  if(MaxVal != null)
        *MaxVal = (short) ((data[7] << 8) | data[6]);

	  if(MinVal != null)
        *MinVal = (short) ((data[9] << 8) | data[8]);

      if(CenterAct != null)
        *CenterAct = data[18];
	  if(CenterVal != null){
        *CenterVal = (short) ((data[11] << 8) | data[10]);
      }
    }

    Propress1 = OnProgress;
    if (Propress1 != null) Propress1(128, 128);

    return Ret;
  }

/// <summary>
/// プロジェクタのエラー状態を参照する
/// </summary>
/// <param name="PjError">更新対象</param>
/// <param name="timeout">タイムアウト値(ミリ秒)</param>
/// <returns>0：正常 それ以外：エラーコード</returns>
  public int GetErrorStatus(ref byte[] PjError, int timeout){
    byte[] data;
    ProgressEventHandler Progress1;
    int Ret;
    byte[] data_null = null;

    Progress1 = OnProgress;
    if(Progress1 != null)
      Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // On success a fresh 12-byte array copied from reply byte 5 replaces PjError; on failure
    // PjError is left as passed.
    Ret = PjProtocolProc(CMD_INDEX.CMD_ERROR_REQ, 0, data_null, timeout, true);
    if(Ret == 0)
    {
        data = new byte[12];
        PjError = data;
        if (data != null)
            Array.Copy(Resbuff, 5, data, 0, 12);
    }

    Progress1 = OnProgress;
    if(Progress1 != null)
      Progress1(128, 128);

    return Ret;
  }

/// <summary>
/// プロジェクタのランプ使用時間を取得する
/// </summary>
/// <param name="LampNo">ランプ番号(0～1)</param>
/// <param name="LampUsage">ランプ点灯時間</param>
/// <param name="LampWarnTime">寿命時間</param>
/// <param name="ProtectTime">保護時間</param>
/// <param name="timeout">タイムアウト値(ミリ秒)</param>
/// <returns>0：正常 それ以外：エラーコード</returns>
  public unsafe int GetLampTimeInformation(int LampNo, int *LampUsage, int *LampWarnTime, int *ProtectTime, int timeout){
    ProgressEventHandler Process1;
    int Ret1, Ret2, Ret3;
    byte[] data;
    byte[] resdata;

    Process1 = OnProgress;
    if(Process1 != null)
      Process1(0, 128);

    // Only lamp 0 or 1 is accepted; anything else sets ARGOUTOFRANGE and returns -9 without
    // sending.
    if(LampNo == 0 || LampNo == 1)
    {
      m_LastError = new PjException(PjException.ErrorCode.NOERROR);

      data = new byte[2];
      byte p0;
      data[0] = p0 = (byte)LampNo;
      data[1] = 0;
      // Three requests share one payload array with the lamp number first and a selector second,
      // 0, 2 and 3 in turn; each reply carries its time little-endian in bytes 7 to 10 and is read
      // before the next request overwrites Resbuff. The first failure returns its code.
      Ret1 = PjProtocolProc(CMD_INDEX.CMD_LAMP_INFO_REQ_2, 2, data, timeout, true);

      if(Ret1 != 0)
        return Ret1;

      if(LampUsage != null){
        resdata = Resbuff;
        *LampUsage = (((((resdata[10] << 8) | resdata[9]) << 8) | resdata[8]) << 8 | resdata[7]);
      }

      Process1 = OnProgress;
      if(Process1 != null)
        Process1(64, 128);

      data[0] = p0;
      data[1] = 2;

      Ret2 = PjProtocolProc(CMD_INDEX.CMD_LAMP_INFO_REQ_2, 2, data, timeout, true);

      if(Ret2 != 0)
        return Ret2;

      if(LampWarnTime != null){
        resdata = Resbuff;
        *LampWarnTime = (((((resdata[10] << 8) | resdata[9]) << 8) | resdata[8]) << 8 | resdata[7]);
      }

      if(OnProgress != null) OnProgress(96, 128);

      data[0] = p0;
      data[1] = 3;

      Ret3 = PjProtocolProc(CMD_INDEX.CMD_LAMP_INFO_REQ_2, 2, data, timeout, true);

      if(Ret3 != 0)
        return Ret3;

      if(ProtectTime != null){
        resdata = Resbuff;
        *ProtectTime = (((((resdata[10] << 8) | resdata[9]) << 8) | resdata[8]) << 8 | resdata[7]);
      }
      if(OnProgress != null) OnProgress(128, 128);
      return 0;
    }
    else
    {
      m_LastError = new PjException(PjException.ErrorCode.ARGOUTOFRANGE);
      return -9;
    }

  }

  /// <summary>
  /// Sends the model-type request with payload 0 and copies fixed reply bytes; the outputs are
  /// filled without checking Ret, so they hold the reply only when the return value is 0. The base
  /// value is kept when 2 or less and reported as 255 otherwise, and aryPjName is replaced with 16
  /// bytes from reply byte 8.
  /// </summary>
  public unsafe int GetBaseModelType(byte *bytBase, byte *bytID, byte *bytType, byte *bytYear, byte *bytType2, ref byte[] aryPjName, int timeout)
  {
    ProgressEventHandler Progress1;
    int Ret;
    byte[] data_status;
    byte[] data;

    Progress1 = OnProgress;
    if(Progress1 != null)
      Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    data_status = new byte[1];
    data_status[0] = 0;

    Ret = PjProtocolProc(CMD_INDEX.CMD_BASEMODELTYPE_REQ, 1, data_status, timeout,true);
    if(bytBase != null){
      if(Resbuff[6] <= 2)
        *bytBase =  Resbuff[6];
      else
        *bytBase = 255;
    }
    if(bytID != null)
      *bytID = Resbuff[7];
    if(bytType != null)
      *bytType = Resbuff[17];
    if(bytYear != null)
      *bytYear = Resbuff[18];
    if(bytType2 != null)
      *bytType2 = Resbuff[19];

    data = new byte[16];
    aryPjName = data;
    Array.Copy(Resbuff, 8, data, 0, 16);

    Progress1 = OnProgress;
    if(Progress1 != null)
      Progress1(128, 128);

    return Ret;
  }

  /// <summary>
  /// Uses the same request as GetBaseModelType but with payload 02h, and copies reply bytes 6 to 13
  /// in order into the eight outputs; as there, the copy happens whatever Ret is.
  /// </summary>
  public unsafe int GetProjectorInformation(byte *bytRunning, byte *bytSignal , byte *bytInputSlot , byte *bytInputSrc , byte *bytVideoType , byte *bytPicMute , byte *bytSndMute , byte *bytOsdMute , int timeout)
  {
    int Ret;
    ProgressEventHandler Progress1;
    byte[] data_sets;
    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);
    data_sets = new byte[1];
    data_sets[0] = 0x02;

    Ret = PjProtocolProc(CMD_INDEX.CMD_BASEMODELTYPE_REQ, 1, data_sets, timeout, true);

    if(bytRunning != null)
      *bytRunning = Resbuff[6];

    if(bytSignal != null)
      *bytSignal = Resbuff[7];

    if(bytInputSlot != null)
      *bytInputSlot = Resbuff[8];

    if(bytInputSrc != null)
      *bytInputSrc = Resbuff[9];

    if(bytVideoType != null)
      *bytVideoType = Resbuff[10];

    if(bytPicMute != null)
      *bytPicMute = Resbuff[11];

    if(bytSndMute != null)
      *bytSndMute = Resbuff[12];

    if(bytOsdMute != null)
      *bytOsdMute = Resbuff[13];

    Progress1 = OnProgress;
    if(Progress1 != null)
      Progress1(128, 128);

    return Ret;
  }


  /// <summary>
  /// プロジェクタの電源制御
  /// </summary>
  /// <param name="Status">状態CTONE_ON=1 CTONE_OFF=0</param>
  /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  /// <returns>0：正常 それ以外：エラーコード</returns>
  public int SetPower(int Status, int timeout){
    int Ret;
    ProgressEventHandler Progress1;
    CMD_INDEX TableNum;
    byte[] data = null;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // Only 1 selects power on; any other value sends power off.
    if(Status == 1)
      TableNum = CMD_INDEX.CMD_POWER_ON;
    else
      TableNum = CMD_INDEX.CMD_POWER_OFF;

    Ret = PjProtocolProc(TableNum, 0, data, timeout, true);

    Progress1 = OnProgress;
    if(Progress1 != null)
      Progress1(128, 128);

    return Ret;
  }

    /// <summary>
    /// 信号切替
    /// </summary>
    /// <param name="Signal">入力端子</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  public int SetInputTerminal(int Signal, int timeout){
    int Ret;
    byte[] data;
    ProgressEventHandler Progress1;
    PjException modify;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);
    data = new byte[2];
    // The payload is a fixed 1 followed by the terminal number truncated to a byte.
    data[0] = 1;
    data[1] = (byte)Signal;
    Ret = PjProtocolProc(CMD_INDEX.CMD_INPUT, 2, data, timeout, true);

    Progress1 = OnProgress;
    if (Progress1 != null) Progress1(64, 128);

    // An acknowledged reply whose byte 5 is 255 is turned into NAK_INVALIDTERMINAL.
    if(Ret == 0 && Resbuff[5] == 255){
      m_LastError = new PjException(PjException.ErrorCode.NAK_INVALIDTERMINAL, m_LastError.Message);
      modify = m_LastError;
      Ret = (int)modify.Code;
    }

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(128, 128);
    return Ret;
  }


    /// <summary>
    /// ピクチャーカットオフ設定
    /// </summary>
    /// <param name="Status">状態CTONE_ON=1 CTONE_OFF=0</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
    public int SetPictureMute(int Status, int timeout)
  {
    int Ret;
    ProgressEventHandler Progress1;
    CMD_INDEX TableNum;
    byte[] data = null;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // As in SetPower, only 1 turns the mute on.
    if(Status == 1)
      TableNum = CMD_INDEX.CMD_PICTURE_MUTE_ON;
    else
      TableNum = CMD_INDEX.CMD_PICTURE_MUTE_OFF;

    Ret = PjProtocolProc(TableNum, 0, data, timeout, true);

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(128, 128);

    return Ret;
  }

    /// <summary>
    /// 音声カットオフ設定
    /// </summary>
    /// <param name="Status">状態CTONE_ON=1 CTONE_OFF=0</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  public int SetSoundMute(int Status, int timeout){
    int Ret;
    ProgressEventHandler Progress1;
    CMD_INDEX TableNum;
    byte[] data = null;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // Only 1 turns the mute on; any other value turns it off.
    if(Status == 1)
      TableNum = CMD_INDEX.CMD_SOUND_MUTE_ON;
    else
      TableNum = CMD_INDEX.CMD_SOUND_MUTE_OFF;

    Ret = PjProtocolProc(TableNum, 0, data, timeout, true);

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(128, 128);

    return Ret;
  }

    /// <summary>
    /// OSDメッセージ非表示設定
    /// </summary>
    /// <param name="Status">状態CTONE_ON=1 CTONE_OFF=0</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  public int SetOSDMute(int Status, int timeout){
    int Ret;
    ProgressEventHandler Progress1;
    CMD_INDEX TableNum;
    byte[] data = null;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    // Only 1 hides the messages; any other value shows them.
    if(Status == 1)
      TableNum = CMD_INDEX.CMD_OSD_MUTE_ON;
    else
      TableNum = CMD_INDEX.CMD_OSD_MUTE_OFF;

    Ret = PjProtocolProc(TableNum, 0, data, timeout, true);

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(128, 128);

    return Ret;
  }


    /// <summary>
    /// プロジェクタ名設定
    /// </summary>
    /// <param name="PjName">設定文字列</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  public int SetProjectorName(byte[] PjName, int timeout){
    int Ret;
    byte[] data;
    int Length;
    ProgressEventHandler Progress1;
    byte Ret1;
    PjException modify;

    if(PjName == null)
    {
      m_LastError = new PjException(PjException.ErrorCode.ARGNULLPTR, "APIの引数に不正なnullptrがあります。");
      return (int)m_LastError.Code;
    }

    Length = PjName.Length;

    // Up to 48 bytes fit in the 50-byte payload after the leading zero, leaving at least one zero
    // byte after the name; a 10-byte name fills payload bytes 1 to 10 and bytes 11 to 49 stay
    // zero.
    if(Length > 48)
    {
      m_LastError = new PjException(PjException.ErrorCode.ARGSTRINGERROR, "APIの引数に不正な文字列があります。");
      return (int)m_LastError.Code;
    }

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);

    data = new byte[50];
    data[0] = 0;
    Array.Copy(PjName, 0, data, 1, Length);

    Ret = PjProtocolProc(CMD_INDEX.CMD_PJ_INFO_SET, 50, data, timeout, true);

    if(Ret == 0){
      // Reply byte 6 reports the outcome: 1 becomes SETPJNAMEERROR, and 2 returns -10 while
      // m_LastError stays NOERROR.
      Ret1 = Resbuff[6];
      if(Ret1 == 1){
        m_LastError = new PjException(PjException.ErrorCode.SETPJNAMEERROR, "プロジェクター名設定エラー");
        modify = m_LastError;
        Ret = (int)modify.Code;
      }
      else if(Ret1 == 2)
        Ret = -10;
    }

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(128, 128);

    return Ret;
  }

    /// <summary>
    /// 調整値を設定するメンバー関数
    /// </summary>
    /// <param name="GainNo">ゲイン指定</param>
    /// <param name="SubNo">ゲインサブ指定</param>
    /// <param name="Mode">モード</param>
    /// <param name="Value">調整値</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  public int SetGain(int GainNo, int SubNo, int Mode, short Value, int timeout){
    int Ret;
    byte[] data;
    ProgressEventHandler Progress1;
    PjException modify;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    m_LastError = new PjException(PjException.ErrorCode.NOERROR);
    data = new byte[5];
    data[0] = (byte)GainNo;
    data[1] = (byte)SubNo;
    data[2] = (byte)Mode;
    // The value is sent little-endian: -2 (FFFEh) becomes FEh then FFh.
    data[3] = (byte)Value;
    data[4] = (byte)(Value >> 8);

    Ret = PjProtocolProc(CMD_INDEX.CMD_GAIN, 5, data, timeout, true);

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(64, 128);

    // An unclassified NAK is reported as NAK_RESERVED3XX, as in GetGain2.
    modify = m_LastError;
    if(modify.Code == PjException.ErrorCode.NAK_EXTRAERROR){
      m_LastError = new PjException(PjException.ErrorCode.NAK_RESERVED3XX, modify.Message);
      Ret = (int)m_LastError.Code;
    }

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(128, 128);
    return Ret;
  }

    /// <summary>
    /// コマンド送信を行うメンバー関数
    /// </summary>
    /// <param name="Cmd">送信コマンド</param>
    /// <param name="CmdLen">コマンド長</param>
    /// <param name="RecvData">応答コマンド</param>
    /// <param name="RecvLen">応答データ長</param>
    /// <param name="timeout">タイムアウト値(ミリ秒)</param>
  public unsafe int SendCommand(byte[] Cmd, int CmdLen, byte[] RecvData, int *RecvLen, int timeout)
  {
    ProgressEventHandler Progress1;
    int Ret;
    bool bResponse;

    Progress1 = OnProgress;
    if(Progress1 != null) Progress1(0, 128);

    // A null command returns ARGNULLPTR after the start progress has fired but without the end
    // progress.
    if(Cmd == null)
    {
      m_LastError = new PjException(PjException.ErrorCode.ARGNULLPTR, "APIの引数に不正なnullptrがあります。");
      return (int)m_LastError.Code;
    }

    // CmdLen is bounded by the 4101-byte Transbuff; Cmd itself must hold at least CmdLen bytes or
    // the copy in PjProtocolProc throws.
    if(1 <= CmdLen && CmdLen <= 4101)
    {

      m_LastError = new PjException(PjException.ErrorCode.NOERROR);

      // A null RecvData makes the call send-only: PjProtocolProc returns right after the send and
      // nothing is copied back.
      if(RecvData != null)
      {
        bResponse = true;
      }
      else
      {
        bResponse = false;
      }

      Ret = PjProtocolProc((CMD_INDEX)(-1), CmdLen, Cmd, timeout, bResponse);

      Progress1 = OnProgress;
      if(Progress1 != null) Progress1(64, 128);
      if(bResponse){
        // Copies m_ResbuffCount bytes, which is 0 unless Receive accepted a reply or a coded
        // reply; RecvData must be large enough for the reply, up to 4101 bytes.
        Array.Copy(Resbuff, RecvData, m_ResbuffCount);
        if (RecvLen != null)
            *RecvLen = m_ResbuffCount;
      }

      Progress1 = OnProgress;
      if (Progress1 != null) Progress1(128, 128);
      return Ret;
    }
    else
    {
      m_LastError = new PjException(PjException.ErrorCode.ARGOUTOFRANGE, "APIの引数に範囲外の数値があります。");
      return (int)m_LastError.Code;
    }
  }


  /// <summary>
  /// Disconnects first, then reports m_nDeviceID to any ExternalFinalizer subscriber.
  /// </summary>
  private void PjControl_OnDelete()
  {
    Disconnect();
    if(ExternalFinalizer != null)
      ExternalFinalizer(m_nDeviceID);
  }

  /// <summary>
  /// Both branches disconnect and raise ExternalFinalizer; the false branch does so through
  /// PjControl_OnDelete.
  /// </summary>
  protected virtual void Dispose(bool disposing)
  {
    if(disposing){
      Disconnect();
      if(ExternalFinalizer != null)
        ExternalFinalizer(m_nDeviceID);
    }
    else{
      PjControl_OnDelete();
    }
  }

  #region IDisposable メンバ

  public void Dispose()
  {
    // After disposal the object needs no finalization, so SuppressFinalize is called.
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  #endregion
}


}
