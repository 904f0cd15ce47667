/*
 * Turns the projector's error-status bitfields into localized message text, and provides the
 * helpers the command thread uses around each exchange. Each xxErrSts method reads m_lngErrorSts
 * (and, in some variants, the switch, PC, other and DMD status fields) and walks its bits in a
 * fixed order. For every set bit it appends one resource string followed by strSepa. When
 * blnNewErrorOnly is true, bits that are also set in the matching "Current" field are cleared
 * before testing. The remaining methods raise the OnSend, OnReceive, UpdateProgress and completion
 * events, but only while the connection is not CS_DELETED; they also reconnect a missing or
 * dropped transport, screen MAC addresses against the current profile, and compute the destination
 * ID byte.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.Ports;

/*======================================================================================*/
/*--- PJData namespace																	*/
/*======================================================================================*/
namespace PJData
{
	/// <summary>
	/// This class provides required methods and properties to access
	/// the projector data.
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		/* ------------------------------------------------------------------------------------------- */
		/*--- Protected Finction																		- */
		/* ------------------------------------------------------------------------------------------- */
		protected string Lt2002ErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            // Builds a message list from m_lngErrorSts by testing bits 1, 2, 16, 32, 64, 128, 256,
            // 512 and ERRBIT18 in that order. The check order fixes the order of messages in the
            // result. Every message is followed by strSepa, so a non-empty result always ends with
            // the separator, and no matching bit gives "". Bits not tested here, such as 4 and 8,
            // are ignored.
            int wkErrSts = m_lngErrorSts;
            if (blnNewErrorOnly)
            {
                // In new-only mode, bits also set in m_lngErrorStsCurrent are removed before
                // testing. For example, a status of 6 with a current value of 2 gives 6 & ~2 = 4,
                // so only bit 4 remains to be reported.
                wkErrSts &= ~m_lngErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 1) != 0)
            {
                // Plain assignment gives the same result as appending only because strRtn is still
                // empty here. A check inserted above this one would have its text overwritten, so
                // new checks belong after it.
                strRtn = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
            }
            if ((wkErrSts & 2) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & 16) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            if ((wkErrSts & 512) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO10") + strSepa;
            }
            if ((wkErrSts & ERRBIT18) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// Uses the same scheme as Lt2002ErrSts, but bit 512 is not tested, and ERRBIT19 and
        /// ERRBIT20 are added at the end with their own resources.
        /// </summary>
        protected string Mt2002ErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            int wkErrSts = m_lngErrorSts;
            if (blnNewErrorOnly)
            {
                wkErrSts &= ~m_lngErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 1) != 0)
            {
                strRtn = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
            }
            if ((wkErrSts & 2) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & 16) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            if ((wkErrSts & ERRBIT18) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & ERRBIT19) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO51") + strSepa;
            }
            if ((wkErrSts & ERRBIT20) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO52") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// Uses the same scheme as Mt2002ErrSts but also tests bit 8. Bit 16 maps to NO12 here
        /// rather than NO04, so the same bit reads differently depending on which variant the
        /// caller picks.
        /// </summary>
        protected string Mt2005ErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            int wkErrSts = m_lngErrorSts;
            if (blnNewErrorOnly)
            {
                wkErrSts &= ~m_lngErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 1) != 0)
            {
                strRtn = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
            }
            if ((wkErrSts & 2) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & 8) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO11") + strSepa;
            }
            if ((wkErrSts & 16) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO12") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            if ((wkErrSts & ERRBIT18) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & ERRBIT19) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO51") + strSepa;
            }
            if ((wkErrSts & ERRBIT20) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO52") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// Tests the same low bits as Lt2002ErrSts, but bit 2 and ERRBIT18 map to their own
        /// resources (NO47, NO48). It also appends ERRBIT19, ERRBIT20, ERRBIT21, ERRBIT26 and
        /// ERRBIT27, giving the longest fixed list among the single-field variants.
        /// </summary>
        protected string Wt2002ErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            int wkErrSts = m_lngErrorSts;
            if (blnNewErrorOnly)
            {
                wkErrSts &= ~m_lngErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 1) != 0)
            {
                strRtn = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
            }
            if ((wkErrSts & 2) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO47") + strSepa;
            }
            if ((wkErrSts & 16) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            if ((wkErrSts & 512) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO10") + strSepa;
            }
            if ((wkErrSts & ERRBIT18) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO48") + strSepa;
            }
            if ((wkErrSts & ERRBIT19) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO51") + strSepa;
            }
            if ((wkErrSts & ERRBIT20) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO52") + strSepa;
            }
            if ((wkErrSts & ERRBIT21) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO61") + strSepa;
            }
            if ((wkErrSts & ERRBIT26) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO62") + strSepa;
            }
            if ((wkErrSts & ERRBIT27) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO63") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// Matches Mt2005ErrSts bit for bit up to ERRBIT18, without the ERRBIT19 and ERRBIT20
        /// checks.
        /// </summary>
        protected string Vt2003ErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            int wkErrSts = m_lngErrorSts;
            if (blnNewErrorOnly)
            {
                wkErrSts &= ~m_lngErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 1) != 0)
            {
                strRtn = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
            }
            if ((wkErrSts & 2) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & 8) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO11") + strSepa;
            }
            if ((wkErrSts & 16) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO12") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            if ((wkErrSts & ERRBIT18) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// Combines four status sources: the main field, a switch byte, a PC byte and the
        /// other-error field, plus the DMD field through DmdErrStsSet. Some messages depend on
        /// m_bytModelType. Bit 1 is never tested in this variant, so the first possible entry comes
        /// from bit 2.
        /// </summary>
        protected string SxErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            int wkErrSts = m_lngErrorSts;
            byte wkSwErrSts = m_bytSwErrorSts;
            byte wkPcErrSts = m_bytPcErrorSts;
            int wkOtherErrSts = m_lngOtherErrorSts;
            // All four local copies are masked by their own "Current" snapshot. The DMD status is
            // masked separately inside DmdErrStsSet using the same flag.
            if (blnNewErrorOnly)
            {
                wkErrSts &= ~m_lngErrorStsCurrent;
                // The ~ operator on a byte yields an int, so the result is cast back to byte
                // before masking. This keeps the compound assignment within byte width.
                wkSwErrSts &= (byte)~m_bytSwErrorStsCurrent;
                wkPcErrSts &= (byte)~m_bytPcErrorStsCurrent;
                wkOtherErrSts &= ~m_lngOtherErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 2) != 0)
            {
                strRtn = m_Resources.GetString("RES_PJERR_NO02") + strSepa;
            }
            if ((wkErrSts & 8) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                // Bit 32 produces one of two messages depending on the model: NO44 when
                // m_bytModelType is 3, and NO06 for any other value.
                if (m_bytModelType != 3)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
                }
                else
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO44") + strSepa;
                }
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO14") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            // The group bit is tested on the unmasked m_lngErrorSts, not on wkErrSts. In new-only
            // mode a newly set DMD detail bit is still reported even if bit 512 was already set in
            // the snapshot; detail filtering happens inside DmdErrStsSet.
            if ((m_lngErrorSts & 512) != 0)
            {
                DmdErrStsSet(ref strRtn, strSepa, blnNewErrorOnly);
            }
            if ((wkErrSts & ERRBIT10) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO15") + strSepa;
            }
            if ((wkErrSts & ERRBIT11) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO16") + strSepa;
            }
            if ((wkErrSts & ERRBIT12) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO16") + strSepa;
            }
            // ERRBIT13 only gates the switch-byte details and is itself read unmasked. Each of the
            // low four bits of the masked switch byte then adds its own message, so bits 16 and
            // above in that byte are ignored.
            if ((m_lngErrorSts & ERRBIT13) != 0)
            {
                if ((wkSwErrSts & 1) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO30") + strSepa;
                }
                if ((wkSwErrSts & 2) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO31") + strSepa;
                }
                if ((wkSwErrSts & 4) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO32") + strSepa;
                }
                if ((wkSwErrSts & 8) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO33") + strSepa;
                }
            }
            // ERRBIT14 follows the same rule as ERRBIT13: the group bit is unmasked and the
            // PC-byte detail bits 1, 2, 4 and 8 are masked.
            if ((m_lngErrorSts & ERRBIT14) != 0)
            {
                if ((wkPcErrSts & 1) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO34") + strSepa;
                }
                if ((wkPcErrSts & 2) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO35") + strSepa;
                }
                if ((wkPcErrSts & 4) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO36") + strSepa;
                }
                if ((wkPcErrSts & 8) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO37") + strSepa;
                }
            }
            // For the other-error field, ERRBIT15 reports only its bit 1, and ERRBIT17 reports
            // bits 4 and 8. Bit 2 of that field is not tested by any check.
            if ((m_lngErrorSts & ERRBIT15) != 0 && (wkOtherErrSts & 1) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO38") + strSepa;
            }
            if ((m_lngErrorSts & ERRBIT17) != 0)
            {
                if ((wkOtherErrSts & 4) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO39") + strSepa;
                }
                if ((wkOtherErrSts & 8) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO40") + strSepa;
                }
            }
            // ERRBIT18 adds NO45 only for model type 3; on other models this bit produces no text
            // here.
            if (m_bytModelType == 3 && (wkErrSts & ERRBIT18) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO45") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// Appends DMD detail messages to the caller's string through the ref parameter rather than
        /// returning a new one. Existing text is kept, and each message is followed by strSepa.
        /// Bits are tested from 1 up through ERRBIT12 in order.
        /// </summary>
        protected void DmdErrStsSet(ref string strErrStr, string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            short wkDmdErrSts = m_srtDmdErrorSts;
            if (blnNewErrorOnly)
            {
                // Masks out bits also set in m_srtDmdErrorStsCurrent. The int result of ~ is cast
                // back to short to fit the field type.
                wkDmdErrSts &= (short)~m_srtDmdErrorStsCurrent;
            }

            if ((wkDmdErrSts & 1) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO17") + strSepa;
            }
            if ((wkDmdErrSts & 2) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO18") + strSepa;
            }
            if ((wkDmdErrSts & 4) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO19") + strSepa;
            }
            if ((wkDmdErrSts & 8) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO20") + strSepa;
            }
            if ((wkDmdErrSts & 16) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO21") + strSepa;
            }
            if ((wkDmdErrSts & 32) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO22") + strSepa;
            }
            if ((wkDmdErrSts & 64) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO23") + strSepa;
            }
            if ((wkDmdErrSts & 128) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO24") + strSepa;
            }
            if ((wkDmdErrSts & 256) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO25") + strSepa;
            }
            if ((wkDmdErrSts & 512) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO26") + strSepa;
            }
            if ((wkDmdErrSts & ERRBIT10) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO27") + strSepa;
            }
            if ((wkDmdErrSts & ERRBIT11) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO28") + strSepa;
            }
            if ((wkDmdErrSts & ERRBIT12) != 0)
            {
                strErrStr = strErrStr + m_Resources.GetString("RES_PJERR_NO29") + strSepa;
            }
        }
		
        /// <summary>
        /// Uses the broadest check list: bits 1 through 512, the DMD group, ERRBIT10 to ERRBIT12,
        /// the other-error details, ERRBIT18, and a catch-all for high bits. It reads no switch or
        /// PC byte and does not depend on m_bytModelType.
        /// </summary>
        protected string UnKnownPjErrSts(string strSepa, [MarshalAs(UnmanagedType.U1)] bool blnNewErrorOnly)
        {
            int wkErrSts = m_lngErrorSts;
            int wkOtherErrSts = m_lngOtherErrorSts;
            if (blnNewErrorOnly)
            {
                wkErrSts &= ~m_lngErrorStsCurrent;
                wkOtherErrSts &= ~m_lngOtherErrorStsCurrent;
            }
            string strRtn = "";

            if ((wkErrSts & 1) != 0)
            {
                strRtn = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
            }
            if ((wkErrSts & 2) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO13") + strSepa;
            }
            if ((wkErrSts & 4) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 8) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
            }
            if ((wkErrSts & 16) != 0)
            {
                // Bit 16 produces one entry made of two resources joined by " / ", with a single
                // separator after the pair.
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO05") + " / " + m_Resources.GetString("RES_PJERR_NO12") + strSepa;
            }
            if ((wkErrSts & 32) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
            }
            if ((wkErrSts & 64) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
            }
            if ((wkErrSts & 128) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
            }
            if ((wkErrSts & 256) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
            }
            // As in SxErrSts, the DMD group bit is read unmasked, while the detail bits are
            // filtered in DmdErrStsSet.
            if ((m_lngErrorSts & 512) != 0)
            {
                DmdErrStsSet(ref strRtn, strSepa, blnNewErrorOnly);
            }
            if ((wkErrSts & ERRBIT10) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO15") + strSepa;
            }
            if ((wkErrSts & ERRBIT11) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO16") + strSepa;
            }
            if ((wkErrSts & ERRBIT12) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO16") + strSepa;
            }
            if ((m_lngErrorSts & ERRBIT15) != 0 && (wkOtherErrSts & 1) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO38") + strSepa;
            }
            if ((m_lngErrorSts & ERRBIT17) != 0)
            {
                if ((wkOtherErrSts & 4) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO39") + strSepa;
                }
                if ((wkOtherErrSts & 8) != 0)
                {
                    strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO40") + strSepa;
                }
            }
            if ((wkErrSts & ERRBIT18) != 0)
            {
                // ERRBIT18 likewise yields one combined entry of two resources joined by " / ".
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO42") + " / " + m_Resources.GetString("RES_PJERR_NO45") + strSepa;
            }
            // As a 32-bit int, -458752 is 0xFFF90000, which selects bit positions 16 and 19
            // through 31. Any one or more of those set in the masked status adds the NO41 message
            // exactly once.
            if ((wkErrSts & -458752) != 0)
            {
                strRtn = strRtn + m_Resources.GetString("RES_PJERR_NO41") + strSepa;
            }
            return strRtn;
        }

        /// <summary>
        /// This function is used to update progress bar value.
        /// </summary>
        /// <param name="intValue">Value(not maximum value.)</param>
        /// <param name="intMax">Maximum value of the progress bar.</param>
        protected void f_ProgressUpdate(int intValue, int intMax)
		{
			// Only stores the two values; no event is raised here, unlike f_UpdateProgress.
			m_intMaxProgress = intMax;
			m_intValueProgress = intValue;
		}

		/// <summary>
		/// Notifies OnSend subscribers of outgoing bytes with the current local time, the
		/// connection name and direction code 0.
		/// </summary>
		protected void f_OnSendProc(byte[] aryTxData, int intSize)
		{
			// Once the connection is CS_DELETED, no send notification is raised at all.
			if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
			{
				DateTime date = System.DateTime.Now;
				// Handlers receive their own copy of the buffer, so later reuse of aryTxData by
				// the caller does not change what they see. intSize is passed through unchanged.
				byte[] cln_aryTxData = (byte[])aryTxData.Clone();
				// Copying the event to a local before the null check means a handler removed on
				// another thread between the check and the call cannot cause a null invocation.
				OnSendDelegate _hOnSendDelegate = OnSend;
				if (_hOnSendDelegate != null)
					_hOnSendDelegate(date, m_ConnectName, 0, cln_aryTxData, intSize);
			}
		}

		/// <summary>
		/// Mirrors f_OnSendProc for incoming data. It raises OnReceive with direction code 1 and a
		/// cloned buffer, and only while not CS_DELETED.
		/// </summary>
		protected void f_OnResponseProc(byte[] aryTxData, int intSize)
		{
			if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
			{
				DateTime date = System.DateTime.Now;
				byte[] cln_aryTxData = (byte[])aryTxData.Clone();
				OnReceiveDelegate _hOnReceiveDelegate = OnReceive;
				if (_hOnReceiveDelegate != null)
					_hOnReceiveDelegate(date, m_ConnectName, 1, cln_aryTxData, intSize);
			}
		}

		/// <summary>
		/// Forwards progress to UpdateProgress subscribers, using the same deleted-connection guard
		/// and local-copy pattern as the send and receive notifiers.
		/// </summary>
		protected void f_UpdateProgress(int max, int value, int dataID, CThreadCommandBase.ThreadCommand cmd)
		{
			if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
			{
				UpdateProgressDelegate _hProgressDelegate = UpdateProgress;
				if (_hProgressDelegate != null)
					_hProgressDelegate(max, value, dataID, cmd);
			}
		}

		/// <summary>
		/// Returns true without any action when a transport exists and reports IsConnected.
		/// Otherwise it calls _ReConnectProc, passing blProcessError and command through, and
		/// returns false only when that call returns a negative value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool f_IsConnectionExist([MarshalAs(UnmanagedType.U1)] bool blProcessError, CThreadCommandBase command)
		{
			bool blReturn = true;

			// A null transport and a disconnected one take the same reconnect path, so callers
			// need not tell the two cases apart.
			if (m_Transport == null)
			{
				if (_ReConnectProc(blProcessError, command) < 0)
				{
					blReturn = false;
				}
			}
			else if (m_Transport.IsConnected == false)
			{
				if (_ReConnectProc(blProcessError, command) < 0)
				{
					blReturn = false;
				}
			}

			return blReturn;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool f_IsMacAddressAvailable(byte[] aryMacAddress)
		{
			// The six-byte array starts all zero and serves first as the zero-address pattern. It
			// is then overwritten in place for the profile-specific patterns.
			byte[] aryAddrNotSupported = new byte[6];
			bool blReturn = true;

			// Null
			if (f_CompareMACAddress(aryMacAddress, aryAddrNotSupported))
			{
				// An all-zero address is rejected whatever the profile. A null or too-short
				// address also fails the comparison and is therefore not rejected by this check.
				blReturn = false;
			}

			// Profile-specific rejections apply only when a profile is set; with a null
			// m_CurrentProfile, only the zero-address rule applies.
			if (m_CurrentProfile != null)
			{
				aryAddrNotSupported[0] = 0xd4; aryAddrNotSupported[1] = 0x1;
				aryAddrNotSupported[2] = 0x0; aryAddrNotSupported[3] = 0xea;
				aryAddrNotSupported[4] = 0x1d; aryAddrNotSupported[5] = 0x0;
				if (f_CompareMACAddress(aryMacAddress, aryAddrNotSupported))
				{
                    // This pattern is rejected only for the exact profile Model 2, Type 0, Year 6,
                    // Base 0. Any other profile accepts it.
                    if (m_CurrentProfile.Model == 2 && m_CurrentProfile.Type == 0 && m_CurrentProfile.Year == 6 && m_CurrentProfile.Base == 0)
					{
						blReturn = false;
					}
				}
			}

			if (m_CurrentProfile != null)
			{
				// Only byte 0 is rewritten, so this pattern shares bytes 1 to 5 with the previous
				// one. Reordering or removing the previous assignments would change this pattern
				// too.
				aryAddrNotSupported[0] = 0x6f;
				if (f_CompareMACAddress(aryMacAddress, aryAddrNotSupported))
				{
                    // Two profiles reject this pattern, Model 2 and Model 6 with Type 0 and Year
                    // 5. Base is not checked here.
                    if ((m_CurrentProfile.Model == 2 && m_CurrentProfile.Type == 0 && m_CurrentProfile.Year == 5) ||
                        (m_CurrentProfile.Model == 6 && m_CurrentProfile.Type == 0 && m_CurrentProfile.Year == 5)
                        )
					{
						blReturn = false;
					}
				}
			}

			// Each check can only clear blReturn and never sets it back to true, so one matching
			// rule is enough to reject an address.
			return blReturn;
		}

		/* ------------------------------------------------------------------------------------------- */
		/*--- Public/Protected Function (Non-static)												- */
		/* ------------------------------------------------------------------------------------------- */
		/// <summary>
		/// This function compares two MAC Address.
		/// </summary>
		/// <param name="aryMac1">MAC Address.</param>
		/// <param name="aryMac2">MAC Address.</param>
		/// <returns>result.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool f_CompareMACAddress(byte[] aryMac1, byte[] aryMac2)
		{
			int i;
			bool blRtn;

			// A null on either side gives false, so comparing with a missing address never counts
			// as a match.
			if (aryMac1 != null && aryMac2 != null)
			{
				// Only the first six bytes are compared, so a longer aryMac1 matches on that
				// prefix. A shorter aryMac1 gives false before any byte is read.
				if (aryMac1.Length >= 6) // ArraySIZE=6
				{
					blRtn = true;
					for (i = 0; i < 6; i++)
					{
						if (aryMac1[i] != aryMac2[i])
						{
							blRtn = false;
							break;
						}
					}
				}
				else
				{
					blRtn = false;
				}
			}
			else
			{
				blRtn = false;
			}

			return blRtn;
		}

        /// <summary>
        /// This function gets the dest ID.
        /// </summary>
        /// <returns>Dest ID</returns>
        protected virtual byte f_GetDestID()
        {
            // When m_MonitorID is 0, the fixed value 42 is returned.
            byte bytDestID = 42;
            int monitor_id;
            monitor_id = m_MonitorID;
            if (0 != monitor_id)
            {
                // The ID is truncated to a byte, 64 is added in int arithmetic, and the sum is
                // truncated again. For example, ID 1 gives 65, ID 200 gives 264, which becomes 8,
                // and ID 256 gives (byte)0 + 64 = 64.
                bytDestID = (byte)((byte)monitor_id + 64);
            }
            return bytDestID;
        }

		/// <summary>
		/// This function is called after command thread completes operation.
		/// </summary>
		/// <param name="result">It is used to identify what operation have been done successfully or failures.</param>
		/// <param name="dataID">Equals to projector ID.</param>
		/// <param name="command">Instructed command.</param>
		protected virtual void f_ProcessCompleted(object result, int dataID, CThreadCommandBase command)
		{
			// When error occurs in last communication , reset error mark(NAK or Error) before this communication.
			if (command.Command != CThreadCommandBase.ThreadCommand.Disconnect)
			{
				// A Disconnect completion leaves both flags as they were, so a NAK or error
				// recorded during the last exchange stays set across the disconnect.
				m_blnTransportNAK = false;
				m_blnTransportError = false;
			}
			// Each schedule case casts the command to its concrete type to read ScheduleId and
			// ExcDateTime, then raises the schedule-specific completion. If the object's type does
			// not match its Command value, the cast throws InvalidCastException.
			CThreadCommandBase cmd;
			switch (command.Command)
			{
				case CThreadCommandBase.ThreadCommand.SetPowerSchedule:
                    // As in every branch, no completion is raised once the connection is
                    // CS_DELETED. The flag reset above still happens in that state.
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        // cmd holds the same reference as command; the second cast only exposes
                        // the schedule-specific properties.
                        cmd = (CThreadCommandSetPowerSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetPowerSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetPowerSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetInputTerminalSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetInputTerminalSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetInputTerminalSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetInputTerminalSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetPictureMuteSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetPictureMuteSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetPictureMuteSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetPictureMuteSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetSoundMuteSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetSoundMuteSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetSoundMuteSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetSoundMuteSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetOSDMuteSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetOSDMuteSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetOSDMuteSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetOSDMuteSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetMuteAllSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetMuteAllSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetMuteAllSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetMuteAllSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetSoundTerminalSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetSoundTerminalSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetSoundTerminalSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetSoundTerminalSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetPictureModeSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetPictureModeSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetPictureModeSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetPictureModeSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetTileMatrixSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetTileMatrixSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetTileMatrixSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetTileMatrixSchedule)cmd).ExcDateTime
                            );
                    }
					break;
				case CThreadCommandBase.ThreadCommand.SetLayoutFixSchedule:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        cmd = (CThreadCommandSetLayoutFixSchedule)command;
                        raise_ProcessCompletedInSchedule(result, dataID, command.Command,
                            ((CThreadCommandSetLayoutFixSchedule)cmd).ScheduleId,
                            ((CThreadCommandSetLayoutFixSchedule)cmd).ExcDateTime
                            );
                    }
					break;
                // Every command not listed above, including Disconnect, raises the generic
                // completion with only the result, the data ID and the command kind.
                default:
                    if (m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
                    {
                        raise_ProcessCompleted(result, dataID, command.Command);
                    }
                    break;
			}
		}
	}
}
