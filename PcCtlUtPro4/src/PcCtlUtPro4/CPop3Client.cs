/*
 * Runs a short POP3 session over one TCP connection and reports each step as an
 * SMTPThreads.SMTP_RESULT code instead of throwing. Connect opens the socket, stores the client
 * and its stream in the two fields and checks the greeting. Login then sends USER and PASS, and
 * Close sends QUIT and releases the stream and client, so callers go Connect, Login, Close in that
 * order. Every command is one WriteLine followed by one ReadLine on the shared stream, and replies
 * are judged only by a +OK or -ERR prefix. The #define DEBUG keeps the Debug.Print calls compiled
 * into this file in every build configuration.
 */
#define DEBUG
using System;
using System.Text;
using System.Diagnostics;
using System.Net.Sockets;

namespace PcCtlUtPro4
{
    // POP認証による送信ドメイン認証で使用
    public class CPop3Client : IDisposable
    {
        /// <summary>
        /// Null until Connect creates the client. Close checks this field first and returns
        /// SR_POP3_NOT_TCP without touching the network while it is null.
        /// </summary>
        private TcpClient tcpClientB = null;
        /// <summary>
        /// Login and Close send every command on this stream. If Connect failed before GetStream it
        /// stays null, and their writes and reads end in their catch-all branches.
        /// </summary>
        private NetworkStream netStream = null;

        public CPop3Client() { }

        /// <summary>
        /// The TcpClient constructor resolves and connects in one call, so an unreachable host
        /// surfaces as a SocketException and maps to SR_POP3_NOT_FOUND. Success needs both a
        /// completed read and a greeting starting with +OK in any letter case. Anything else,
        /// including the server closing at once, gives SR_POP3_NOT_OK.
        /// </summary>
        public SMTPThreads.SMTP_RESULT Connect(string strServerName, Int32 Port)
        {
            SMTPThreads.SMTP_RESULT intResult;
            string strResult = null;
            try
            {
                // TCPソケットの生成
                tcpClientB = new System.Net.Sockets.TcpClient(strServerName, Port);
                // タイムアウトを10秒に設定
                tcpClientB.ReceiveTimeout = 10000;
                // With these 10000 ms limits a silent server makes the greeting read give up after
                // ten seconds. ReadLine turns that into a non-completed result, so Connect returns
                // SR_POP3_NOT_OK rather than hanging.
                tcpClientB.SendTimeout = 10000;
                // ネットワーク接続ストリームを取得
                netStream = tcpClientB.GetStream();
                // 接続確認
                if (ReadLine(netStream, ref strResult) == SMTPThreads.SMTP_RESULT.SR_COMPLETED && strResult.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 成功
                    intResult = SMTPThreads.SMTP_RESULT.SR_COMPLETED;
                }
                else
                {
                    // 応答エラー
                    intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_OK;
                    Debug.Print("POP3 Connect Error:{0}", strResult);
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_FOUND;
                Debug.Print("POP3 Connect Failed:{0}\r\n" +
                    "    SocketErrorCode:{1}\r\n" +
                    "          ErrorCode:{2}\r\n",
                    se.Message, se.SocketErrorCode, se.ErrorCode);
            }
            catch (System.IO.IOException ioe)
            {
                // This is reached only for I/O failures outside ReadLine, such as GetStream,
                // because ReadLine catches its own IOException.
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                Debug.Print("POP3 Connect Failed:{0}", ioe.Message);
            }
            catch (System.Exception e)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_CONNECT;
                Debug.Print("POP3 Connect Failed:{0}", e.Message);
            }

            return intResult;
        }

        /// <summary>
        /// Needs a prior successful Connect, since both commands go out on the stored stream. USER
        /// is judged first. A failed read or a -ERR reply stops before the password is sent and
        /// gives SR_POP3_NOT_USERNAME. The result of the USER write is not tested; only the reply
        /// decides.
        /// </summary>
        public SMTPThreads.SMTP_RESULT Login(string strUserName, string strPassword)
        {
            SMTPThreads.SMTP_RESULT intResult;
            string strResult = null;
            try
            {
                intResult = WriteLine(netStream, "USER " + strUserName);
                // 送信応答
                int intSend = (int)ReadLine(netStream, ref strResult);
                // ユーザー名エラー確認
                if (intSend != (int)SMTPThreads.SMTP_RESULT.SR_COMPLETED || strResult.StartsWith("-ERR", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 応答エラー
                    intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_USERNAME;
                    Debug.Print("POP3 Login Error:{0}", strResult);
                }
                else
                {
                    // If the PASS reply starts with neither +OK nor -ERR, intResult keeps the
                    // value this write returned.
                    intResult = WriteLine(netStream, "PASS " + strPassword);
                    // 送信応答
                    intSend = (int)ReadLine(netStream, ref strResult);
                    // 送信経路確認
                    if (intSend == (int)SMTPThreads.SMTP_RESULT.SR_COMPLETED)
                    {
                        // パスワード結果
                        if (strResult.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // 成功
                            intResult = SMTPThreads.SMTP_RESULT.SR_COMPLETED;
                        }
                        else if (strResult.StartsWith("-ERR", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // パスワードエラー
                            intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_PASSWORD;
                            Debug.Print("POP3 Login Error:Password={0}", strResult);
                        }
                    }
                    else
                    {
                        // 送信できていない場合
                        intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                        Debug.Print("POP3 Login Error:{0}", "Receive Data None");
                    }
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_SOCKET;
                Debug.Print("POP3 Login Failed:{0}\r\n" +
                    "  SocketErrorCode:{1}\r\n" +
                    "        ErrorCode:{2}\r\n",
                    se.Message, se.SocketErrorCode, se.ErrorCode);
            }
            catch (System.IO.IOException ioe)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                Debug.Print("POP3 Login Failed:{0}", ioe.Message);
            }
            catch (System.Exception e)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_LOGIN;
                Debug.Print("POP3 Login Failed:{0}", e.Message);
            }

            return intResult;
        }

        /// <summary>
        /// Appends the CRLF that ends a POP3 line and sends the bytes in a single Write. The stream
        /// comes in as a parameter; Login and Close pass the stored field.
        /// </summary>
        public SMTPThreads.SMTP_RESULT WriteLine(NetworkStream netStream, string strText)
        {
            SMTPThreads.SMTP_RESULT intResult;
            try
            {
                // The trace masks the argument of a PASS command, so the password itself is not
                // printed by this call.
                Debug.Print("POP3 WriteLine:{0}",
                    (strText != null && strText.StartsWith("PASS ", StringComparison.Ordinal)) ? "PASS ********" : strText);
                // ASCII文字列をバイト列に変換する
                byte[] bs = Encoding.ASCII.GetBytes(strText + "\r\n");

                // データの送信
                netStream.Write(bs, 0, bs.Length);

                intResult = SMTPThreads.SMTP_RESULT.SR_COMPLETED;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_SOCKET;
                Debug.Print("POP3 WriteLine Failed:{0}\r\n" +
                    "    SocketErrorCode:{1}\r\n" +
                    "          ErrorCode:{2}\r\n",
                    se.Message, se.SocketErrorCode, se.ErrorCode);
            }
            catch (System.IO.IOException ioe)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                Debug.Print("POP3 WrteLine Failed:{0}", ioe.Message);
            }
            catch (System.Exception e)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_WRITE;
                Debug.Print("POP3 WriteLine Failed:{0}", e.Message);
            }

            return intResult;
        }

        /// <summary>
        /// Makes exactly one Read of up to 256 bytes, so one call returns whatever the server has
        /// sent so far rather than exactly one line. Callers test only the start of the text. The
        /// whole buffer is decoded as UTF-8. For example, a 5-byte reply "+OK\r\n" yields those
        /// five characters followed by 251 NUL characters.
        /// </summary>
        public SMTPThreads.SMTP_RESULT ReadLine(NetworkStream netStream, ref string strText)
        {
            SMTPThreads.SMTP_RESULT intResult;
            try
            {
                Byte[] bs = new Byte[256];
                System.Int32 intByte = netStream.Read(bs, 0, bs.Length);
                string strBuff = Encoding.GetEncoding("utf-8").GetString(bs);
                strText = strBuff;
                Debug.Print("POP3 ReadLine:{0}", strBuff);
                // 0 bytes: the server closed the connection
                intResult = intByte > 0 ? SMTPThreads.SMTP_RESULT.SR_COMPLETED : SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_SOCKET;
                Debug.Print("POP3 ReadLine Failed:{0}\r\n" +
                    "     SocketErrorCode:{1}\r\n" +
                    "           ErrorCode:{2}\r\n",
                    se.Message, se.SocketErrorCode, se.ErrorCode);
            }
            catch (System.IO.IOException ioe)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                Debug.Print("POP3 ReadLine Failed:{0}", ioe.Message);
            }
            catch (System.Exception e)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_READ;
                Debug.Print("POP3 ReadLine Failed:{0}", e.Message);
            }

            return intResult;
        }

        /// <summary>
        /// WriteLine and ReadLine catch their own errors, so the release of the stream and client
        /// still runs after a failed QUIT exchange; in that case the result is SR_POP3_NOT_QUIT.
        /// The catch branches below see only errors raised while closing and disposing.
        /// </summary>
        public SMTPThreads.SMTP_RESULT Close()
        {
            SMTPThreads.SMTP_RESULT intResult;
            string strResult = null;
            if (tcpClientB == null)
            {
                // Returned when Connect never created a client, so no QUIT is attempted.
                return SMTPThreads.SMTP_RESULT.SR_POP3_NOT_TCP;
            }
            try
            {
                WriteLine(netStream, "QUIT");
                if (ReadLine(netStream, ref strResult) == SMTPThreads.SMTP_RESULT.SR_COMPLETED && strResult.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                {
                    // 成功
                    intResult = SMTPThreads.SMTP_RESULT.SR_COMPLETED;
                }
                else
                {
                    // 応答エラー
                    intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_QUIT;
                    Debug.Print("POP3 Close Error:{0}", strResult);
                }
                netStream.Close();
                if (netStream != null)
                {
                    (netStream as IDisposable).Dispose();
                }
                if (tcpClientB != null)
                {
                    (tcpClientB as IDisposable).Dispose();
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_SOCKET;
                Debug.Print("POP3 Quit Failed:{0}\r\n" +
                    "     SocketErrorCode:{1}\r\n" +
                    "           ErrorCode:{2}\r\n",
                    se.Message, se.SocketErrorCode, se.ErrorCode);
            }
            catch (System.IO.IOException ioe)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                Debug.Print("POP3 Quit Failed:{0}", ioe.Message);
            }
            catch (System.Exception e)
            {
                intResult = SMTPThreads.SMTP_RESULT.SR_POP3_NOT_QUIT;
                Debug.Print("POP3 Quit Failed:{0}", e.Message);
            }

            return intResult;
        }

        /// <summary>
        /// Nothing is released here; only Close sends QUIT and disposes the stream and client.
        /// </summary>
        protected virtual void Dispose(bool b)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
