/*
 * Result codes for mail operations: completion, in progress, setting, argument and SMTP failures,
 * then one code for each failed POP3 step.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;


namespace SMTPThreads
{
    //--------------------------------------------------------------------------
    // enum name :SMTP_RESULT
    //--------------------------------------------------------------------------
    // Result of a mail operation
    //--------------------------------------------------------------------------
    public enum SMTP_RESULT
    {
        /// <summary>
        /// Implicit values start here at 0 and rise by one, so SR_FAILEDRECIPIENT is 8.
        /// </summary>
        SR_COMPLETED,
        SR_EXECUTING,
        SR_INVALIDSETTING,
        SR_FAILED,
        SR_ARGNULL,
        SR_ARGOUTOFRANGE,
        SR_INVALIDOPERATION,
        SR_SMTPEXCEPTION,
        SR_FAILEDRECIPIENT,
        /// <summary>
        /// The explicit values mix hex and decimal but run 9 through 20 with no gap, continuing
        /// straight on from 8.
        /// </summary>
        SR_POP3_NOT_OK = 0x09,
        SR_POP3_NOT_FOUND = 0x0a,
        SR_POP3_NOT_CONNECT = 11,
        SR_POP3_NOT_USERNAME = 12,
        SR_POP3_NOT_PASSWORD = 13,
        SR_POP3_NOT_LOGIN = 14,
        SR_POP3_NOT_WRITE = 15,
        SR_POP3_NOT_READ = 0x10,
        SR_POP3_NOT_TCP = 0x11,
        SR_POP3_NOT_QUIT = 0x12,
        SR_POP3_NOT_SOCKET = 0x13,
        SR_POP3_NOT_RESPONSE = 20
    }
    //------------------------------------------------------------------------------
}
