/*
 * Serves a handheld-terminal protocol carried in byte packets. AnalyseQueryData splits an incoming
 * request into header values and type-specific, length-prefixed fields, and hands them back
 * through ref parameters. Most other static methods take those values, run a stored procedure or
 * SQL through the ClsGlobal connections, and write the reply into a caller-supplied buffer. The
 * usual reply layout is one length byte at start, then each output value as bytes followed by a
 * zero byte. These methods return the index just past the last byte, so several replies can be
 * chained into one packet. A few methods instead return DataTables, write record lists with count
 * headers, or dump the goods list to a file of length-prefixed records.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using DBAccess.BRATANIA;


namespace Control.STK
{
    /// <summary>
    /// Every member is static. Each builder writes into a buffer that the caller owns and sizes,
    /// and none of them checks the buffer's length. An undersized array therefore throws
    /// IndexOutOfRangeException at the first write past its end, possibly after part of the reply
    /// has been written.
    /// </summary>
    public class ClsHYDBRealTimeControl : ClsCOMMonitorControl
    {
        // 取全局参数（供pda用）
        public static int get_global_value(byte[] data, int start)
        {
            // Builds five output parameters for procedure_get_global_value and copies their
            // results into the reply in array order. The procedure gets no inputs from this
            // method, so the reply depends only on server-side data.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[5];
            prm = new OleDbParameter("@gShopcode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[0] = prm;
            prm = new OleDbParameter("@gShopType ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[1] = prm;
            prm = new OleDbParameter("@gCan_uniongoods_apply", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[2] = prm;
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[3] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[4] = prm;


            // Any exception that escapes CallSQLSP reaches the caller before the buffer is
            // touched, because nothing here catches it.
            ClsGlobal.objDataConnect.CallSQLSP("procedure_get_global_value", CommandType.StoredProcedure, oleParam);

            int j = start;
            // Only the shop code is trimmed. The other four values go out exactly as ToString
            // renders them, so a SmallInt shop type arrives as decimal digits such as '2', and a
            // DBNull output becomes an empty field.
            string output_1 = oleParam[0].Value.ToString().Trim();
            string output_2 = oleParam[1].Value.ToString();
            string output_3 = oleParam[2].Value.ToString();
            string output_4 = oleParam[3].Value.ToString();
            string output_5 = oleParam[4].Value.ToString();

            // The length byte is reserved now and filled in at the end, once the sum of all field
            // bytes plus their zero terminators is known.
            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            // Encoding.Default uses the runtime's default code page, so non-ASCII text can take
            // more than one byte per character. The byte count, not the string length, is what
            // advances j.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            // Each value ends with a zero byte, so the receiver can split the fields without
            // separate lengths. An empty value still costs one byte.
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_3);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;


            bytes = System.Text.Encoding.Default.GetBytes(output_4);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_5);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            // The cast keeps only the low eight bits, so a 300-byte payload is announced as 44.
            // Example: outputs 'S01', '1', '0', '1' and '' cost 4+2+2+2+1 = 11 bytes, so
            // data[start] is 11 and the method returns start+12.
            data[start] = (byte)iSum;
            return (j);
        }

        // 获取大暂存流水单号
        public static int get_stockapply_serial_number(byte[] data, int start, string shopCode, string posno)
        {
            // Sends the shop code and terminal number to pro_get_stockapply_serial_number. The
            // reply carries three values: the serial number, the flag and the message.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[5];
            prm = new OleDbParameter("@gShopcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopCode;
            oleParam[0] = prm;
            prm = new OleDbParameter("@posno ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = posno;
            oleParam[1] = prm;
            prm = new OleDbParameter("@Serial_number", OleDbType.VarChar, 25);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[2] = prm;
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[3] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[4] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_get_stockapply_serial_number", CommandType.StoredProcedure, oleParam);
            int j = start;
            // Indexes 0 and 1 are inputs, so reading starts at index 2. The reply is whatever
            // Value each output holds after the call, which need not be the initial 1.
            string output_1 = oleParam[2].Value.ToString();
            string output_2 = oleParam[3].Value.ToString();
            string output_3 = oleParam[4].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            // Same encoding as every reply here: Default code page bytes, then a zero terminator,
            // with both counted into iSum.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;


            bytes = System.Text.Encoding.Default.GetBytes(output_3);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            // The finished reply is one length byte followed by the zero-terminated serial number,
            // flag and message. Callers continue writing at the returned index.
            data[start] = (byte)iSum;
            return (j);
        }

        // 获取折扣批号（供pda用）
        public static int get_discountno(byte[] data, int start, string shopCode)
        {
            // Only the flag and the message come back from procedure_get_discountno, so the reply
            // carries two zero-terminated fields.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[3];
            prm = new OleDbParameter("@gShopcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopCode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[1] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[2] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("procedure_get_discountno", CommandType.StoredProcedure, oleParam);
            int j = start;
            // Index 0 is the input shop code, and indexes 1 and 2 are the outputs sent back. With
            // flag 1 and an empty message the bytes are 3, '1', 0, 0, and the method returns
            // start+4.
            string output_1 = oleParam[1].Value.ToString();
            string output_2 = oleParam[2].Value.ToString();


            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            // The flag is a SmallInt output, so it is sent as its decimal text, not as a binary
            // number.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            data[start] = (byte)iSum;
            return (j);
        }

        public static DataTable get_discountnos(string shopCode)
        {
            // Runs procedure_get_discountnos with a directly built command and returns the first
            // result table, or null when no table was produced.
            DataSet dtds = new DataSet();
            OleDbCommand cmd = new OleDbCommand("procedure_get_discountnos", ClsGlobal.objDataConnect.getConnection());
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                OleDbParameter prm;
                // OLE DB binds stored procedure parameters by position, not by name, so the shop
                // code must match the procedure's first parameter.
                prm = cmd.Parameters.Add("@gShopcode", OleDbType.Char, 20);
                prm.Direction = ParameterDirection.Input;
                prm.Value = shopCode;

                OleDbDataAdapter adp = new OleDbDataAdapter(cmd);
                // Fill opens a closed connection and closes it again afterwards. A connection that
                // was already open is left open.
                adp.Fill(dtds);
            }
            catch (Exception er)
            {
                // The error is logged, not rethrown. dtds then holds no table, so execution falls
                // through to the null return.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001009", "存储过程发生错误", er.Message, ClsGlobal.objDataConnect.configTypeName);
            }

            // dtds is never reassigned after construction, so the Tables.Count test is what
            // separates a filled result from a failed or empty call.
            if ((dtds != null) && (dtds.Tables.Count > 0))
            {
                return dtds.Tables[0];
            }
            return null;
         }

        public static int get_discountnoChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
        {
            // Encodes one row of a discount table as a reply record. Byte start holds the record
            // count, start+1 the payload length, and then subjectname and billno follow, each with
            // a zero byte.
            int curSendLen = start;
            // The count is cut to one byte, so 300 records are announced as 44. get_chkgoodsChar
            // spends two bytes on the same count.
            data[start] = (byte)recordcount;
            data[start + 1] = 0;
            curSendLen = start + 2;
            int dataLen = 0;
            byte[] bytes;

            string billno = string.Empty;
            string subjectname = string.Empty;

            // recordno must be a valid row index. A larger index throws IndexOutOfRangeException
            // after the two header bytes are already written. A missing column name throws
            // ArgumentException.
            billno = dtData.Rows[recordno]["billno"].ToString();
            subjectname = dtData.Rows[recordno]["subjectname"].ToString();


            // Subject name is written first here. The buffer-building get_discountnos overload
            // writes billno first, so the receiver must know which of the two built the packet.
            bytes = System.Text.Encoding.Default.GetBytes(subjectname);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[curSendLen + i] = bytes[i];
            }
            curSendLen = curSendLen + bytes.Length;
            dataLen = dataLen + bytes.Length;
            data[curSendLen] = 0;
            curSendLen = curSendLen + 1;
            dataLen = dataLen + 1;

            bytes = System.Text.Encoding.Default.GetBytes(billno);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[curSendLen + i] = bytes[i];
            }
            curSendLen = curSendLen + bytes.Length;
            dataLen = dataLen + bytes.Length;
            data[curSendLen] = 0;
            curSendLen = curSendLen + 1;
            dataLen = dataLen + 1;


            // dataLen counts field bytes and terminators but not the two header bytes. Example:
            // subject 'A' and bill 'B12' give 2+4 = 6, and the method returns start+8.
            data[start + 1] = (byte)dataLen;
            return curSendLen;
        }

        public static int get_chkgoodsChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
        {
            // Encodes one goods row for paged transfer: a two-byte record count, four one-byte
            // field lengths, then the raw field bytes with no terminators between them.
            int curSendLen = start;

            // The count is big-endian over two bytes, so 300 becomes 1 and 44. Counts from 65536
            // upward wrap because each byte is cast separately.
            int high = recordcount / 256;
            data[start] = (byte)high;
            data[start + 1]= (byte)(recordcount % 256);
            curSendLen = start + 2;
            int dataLen = 0;
            byte[] bytes;

            string deptcode = dtData.Rows[recordno]["deptcode"].ToString();
            string gdsincode = dtData.Rows[recordno]["gdsincode"].ToString();
            string stripecode = dtData.Rows[recordno]["stripecode"].ToString();
            string gdsname = dtData.Rows[recordno]["gdsname"].ToString();
            // This skips the four length slots at start+2 through start+5, which are filled as
            // each field is copied. The field bytes start at start+6.
            curSendLen = curSendLen + 4;
            bytes = System.Text.Encoding.Default.GetBytes(stripecode);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[curSendLen + i] = bytes[i];
            }
            curSendLen = curSendLen + bytes.Length;
            dataLen = dataLen + bytes.Length;
            // Each length slot is a single byte, so a field of 256 or more bytes has its length
            // reported modulo 256 while all its bytes are still copied.
            data[start + 2] = (byte)bytes.Length;

            bytes = System.Text.Encoding.Default.GetBytes(gdsincode);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[curSendLen + i] = bytes[i];
            }
            curSendLen = curSendLen + bytes.Length;
            dataLen = dataLen + bytes.Length;
            data[start + 3] = (byte)bytes.Length;

            bytes = System.Text.Encoding.Default.GetBytes(deptcode);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[curSendLen + i] = bytes[i];
            }
            curSendLen = curSendLen + bytes.Length;
            dataLen = dataLen + bytes.Length;
            data[start + 4] = (byte)bytes.Length;
            
            bytes = System.Text.Encoding.Default.GetBytes(gdsname);
            // Goods names are capped at 34 bytes. The cap counts bytes, so it can split a
            // multi-byte character at the end. A 40-byte name writes 34 bytes and puts 34 in slot
            // start+5.
            int n = bytes.Length;
            if (n>34)
            {
                n = 34;
            }
            for (int i = 0; i < n; i++)
            {
                data[curSendLen + i] = bytes[i];
            }
            curSendLen = curSendLen + n;
            dataLen = dataLen + n;
            data[start + 5] = (byte)n;

            // Example: stripecode '690', gdsincode 'A1', deptcode '' and gdsname 'Tea' give slots
            // 3, 2, 0, 3 and eight field bytes, so the method returns start+14.
            return curSendLen;
        }

        public static int get_discountnos(byte[] data, int start, string shopCode)
        {

            // Builds the whole discount list into one reply: a record-count byte, a payload-length
            // byte, then billno and subjectname for each row, each zero-terminated.
            DataSet dtds = new DataSet();
            OleDbCommand cmd = new OleDbCommand("procedure_get_discountnos", ClsGlobal.objDataConnect.getConnection());
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                OleDbParameter prm;
                prm = cmd.Parameters.Add("@gShopcode", OleDbType.Char, 20);
                prm.Direction = ParameterDirection.Input;
                prm.Value = shopCode;

                OleDbDataAdapter adp = new OleDbDataAdapter(cmd);
                adp.Fill(dtds);
            }
            catch (Exception er)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001009", "存储过程发生错误", er.Message, ClsGlobal.objDataConnect.configTypeName);
                // On a database error nothing is written and start is returned, so the caller's
                // packet ends where it began.
                return start;
            }
            
            int iReccount = 0;
            // When the procedure yields no table, the count stays 0 and the reply is just the two
            // header bytes 0 and 0, returning start+2.
            if ((dtds != null) && (dtds.Tables.Count > 0))
            {
                iReccount = dtds.Tables[0].Rows.Count;
            }


            int curSendLen = start;
            // Both header values are single bytes. More than 255 rows, or more than 255 payload
            // bytes, wrap in the header while every row is still written after it.
            data[start] = (byte)iReccount;
            data[start + 1] = 0;
            curSendLen = start + 2;
            int dataLen = 0;
            byte[] bytes;

            string strbillno = string.Empty;
            string strsubjectname = string.Empty;

            for (int j = 0; j < iReccount; j++)
            {
                strbillno = dtds.Tables[0].Rows[j]["billno"].ToString();
                strsubjectname = dtds.Tables[0].Rows[j]["subjectname"].ToString();

                bytes = System.Text.Encoding.Default.GetBytes(strbillno);
                for (int i = 0; i < bytes.Length; i++)
                {
                    data[curSendLen + i] = bytes[i];
                }
                curSendLen = curSendLen + bytes.Length;
                dataLen = dataLen + bytes.Length;
                data[curSendLen] = 0;
                curSendLen = curSendLen + 1;
                dataLen = dataLen + 1;

                bytes = System.Text.Encoding.Default.GetBytes(strsubjectname);
                for (int i = 0; i < bytes.Length; i++)
                {
                    data[curSendLen + i] = bytes[i];
                }
                curSendLen = curSendLen + bytes.Length;
                dataLen = dataLen + bytes.Length;
                data[curSendLen] = 0;
                curSendLen = curSendLen + 1;
                dataLen = dataLen + 1;
            }
            // Example: rows ('B1','X') and ('B22','YZ') give 3+2+4+3 = 12 payload bytes. So
            // data[start] is 2, data[start+1] is 12, and the method returns start+14.
            data[start + 1] = (byte)dataLen;
            return curSendLen;
        }

        // 获取折扣名称（供pda用）
        public static int get_discountname(byte[] data, int start, string shopCode)
        {
            // Looks up a discount name through procedure_get_discountname, binding the shopCode
            // argument to @discountno. The reply carries the name, the flag and the message.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[4];
            prm = new OleDbParameter("@discountno ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopCode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@discountname", OleDbType.VarChar, 200);
            prm.Direction = ParameterDirection.Output;
            oleParam[1] = prm;
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[2] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[3] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("procedure_get_discountname", CommandType.StoredProcedure, oleParam);
            int j = start;
            // The name output is declared with up to 200 characters. With multi-byte encoding, its
            // bytes plus terminators can push the single length byte past 255 and wrap.
            string output_1 = oleParam[1].Value.ToString();
            string output_2 = oleParam[2].Value.ToString();
            string output_3 = oleParam[3].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            // The name is written first, then the flag, then the message, each followed by a zero
            // byte, in the same layout as the other single-record replies.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;


            bytes = System.Text.Encoding.Default.GetBytes(output_3);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            data[start] = (byte)iSum;
            return (j);
        }

        // 检查库存，并计算需求量和订货量、收货量
        public static int stockapply_goods_check(byte[] data, int start, string Shopcode, int ShopType, string barcode,
                                                  string Serial_number, int Can_uniongoods_apply, int discountflag,
                                                  string discountno, string startdate, string enddate)
        {
            // Passes the shop, shop type, barcode, union-apply setting, serial number and date
            // range to pro_stockapply_goods_check. Only the sixteen entries of oleParam reach the
            // procedure.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[16];
            prm = new OleDbParameter("@gShopcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Shopcode;
            oleParam[0] = prm;
            prm = new OleDbParameter("@gShopType ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = ShopType;
            oleParam[1] = prm;
            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 100);
            prm.Direction = ParameterDirection.Input;
            prm.Value = barcode;
            oleParam[2] = prm;
            prm = new OleDbParameter("@gCan_uniongoods_apply ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Can_uniongoods_apply;
            oleParam[3] = prm;
            prm = new OleDbParameter("@Serial_number ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Serial_number;
            oleParam[4] = prm;
            prm = new OleDbParameter("@startdate ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = startdate;
            oleParam[5] = prm;
            prm = new OleDbParameter("@enddate ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = enddate;
            oleParam[6] = prm;
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[7] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[8] = prm;
            prm = new OleDbParameter("@gdsname", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            oleParam[9] = prm;
            prm = new OleDbParameter("@goodsdept", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[10] = prm;
            prm = new OleDbParameter("@shopsendstd", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[11] = prm;
            prm = new OleDbParameter("@saleprice", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[12] = prm;
            prm = new OleDbParameter("@ownnowamount", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[13] = prm;
            prm = new OleDbParameter("@roadamount", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[14] = prm;
            prm = new OleDbParameter("@avesaleamount", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[15] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_stockapply_goods_check", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            // Indexes 7 to 15 are all outputs and go out in array order. That gives nine
            // zero-terminated fields: flag, message, name, department, send standard, sale price,
            // own stock, in-transit amount and average sales.
            for (int i = 7; i <= 15; i++)
            {
                // Double outputs use ToString with the current thread culture, so 12.5 may appear
                // as '12.5' or '12,5'. A DBNull output becomes an empty field.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }

        // 计算补货金额
        public static int changed_stockamount(byte[] data, int start, string Shopcode, int ShopType, string barcode,
                                               double shopsendstd, double applyamount)
        {
            // Sends the goods identity, the send standard and the requested amount to
            // pro_changed_stockamount. The reply carries the two money outputs followed by the
            // flag and the message.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[9];
            prm = new OleDbParameter("@gShopcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Shopcode;
            oleParam[0] = prm;
            prm = new OleDbParameter("@gShopType ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = ShopType;
            oleParam[1] = prm;
            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 100);
            prm.Direction = ParameterDirection.Input;
            prm.Value = barcode;
            oleParam[2] = prm;
            prm = new OleDbParameter("@shopsendstd", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopsendstd;
            oleParam[3] = prm;
            prm = new OleDbParameter("@applyamount", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = applyamount;
            oleParam[4] = prm;
            prm = new OleDbParameter("@applysendmoney", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[5] = prm;
            prm = new OleDbParameter("@applyinmoney", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[6] = prm;
            prm = new OleDbParameter("@flag", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[7] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[8] = prm;

            
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_changed_stockamount", CommandType.StoredProcedure, oleParam);
            int j = start;
            // Indexes 5 and 6 are the doubles. Like every numeric output here, they reach the
            // terminal as culture-formatted text, not as binary numbers.
            string output_1 = oleParam[5].Value.ToString();
            string output_2 = oleParam[6].Value.ToString();
            string output_3 = oleParam[7].Value.ToString();
            string output_4 = oleParam[8].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            // Fields follow the order output_1 to output_4, so the receiver reads the send money
            // first and the message last.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;


            bytes = System.Text.Encoding.Default.GetBytes(output_3);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_4);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            data[start] = (byte)iSum;
            return (j);
        }

        // 生成大暂存单
        public static int insert_stockapply(byte[] data, int start, string Shopcode, int ShopType, string Serial_number,
                                             string applyer, int discountflag, string discountno, int appendflag )
        {
            // Creates the stock apply record through pro_insert_stockapply from the serial number,
            // shop, shop type, applicant and append flag. It replies with the flag and the message
            // only.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[7];
            prm = new OleDbParameter("@Serial_number", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Serial_number;
            oleParam[0] = prm;
            prm = new OleDbParameter("@gShopcode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Shopcode;
            oleParam[1] = prm;
            prm = new OleDbParameter("@gShopType ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = ShopType;
            oleParam[2] = prm;
            prm = new OleDbParameter("@applyer ", OleDbType.VarChar, 100);
            prm.Direction = ParameterDirection.Input;
            prm.Value = applyer;
            oleParam[3] = prm;
            prm = new OleDbParameter("@appendflag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = appendflag;
            oleParam[4] = prm;
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[5] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[6] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_insert_stockapply", CommandType.StoredProcedure, oleParam);
            int j = start;
            // The reply holds only the flag and the message. For example, '1' with an empty
            // message encodes as 3, '1', 0, 0.
            string output_1 = oleParam[5].Value.ToString();
            string output_2 = oleParam[6].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            // Each output costs its byte length plus one terminator, and the sum is stored back at
            // data[start] when done.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;


            data[start] = (byte)iSum;
            return (j);
        }

        /// <summary>
        /// 分析指令
        /// </summary>
        /// <param name="data">接收的指令包</param>
        /// <param name="nBytesCount">数组长度</param>
        /// <param name="nType">指令ID类型 </param>
        /// <param name="nDataType">包类型</param>
        /// <param name="nChannel">信道</param>
        /// <param name="nSerial">序列号</param>
        /// <returns>成功返回4，失败返回-1</returns>
        public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData,
                                         ref string barcode, ref int nType, ref int nDataType,
                                         ref int recordno, ref int nChannel,
                                         ref uint nSerial, ref string shopCode, ref string posno, ref string discountno, 
                                         ref int ShopType, ref int Can_uniongoods_apply, ref int discountflag,
                                         ref string Serial_number, ref double shopsendstd, ref double applyamount, 
                                         ref string applyer, ref int appendflag, ref string startdate,
										 ref string enddate, ref string suppliercode, ref double price, ref double saleprice)
        {
            // i is a fixed base offset of 0 for every header index. Changing it would shift where
            // the whole header is read from in the packet.
            int i = 0;
            try
            {
                // Header bytes read here: bytes 0 to 2 are echoed into SendData[0..2], byte 2 is
                // also the channel, byte 3 goes to nCode, byte 4 is echoed into SendData[3], byte
                // 5 is the command type, byte 6 the serial and byte 7 the data flag.
                nChannel = (int)data[2 + i];

                byte nCode = data[3 + i];
                nSerial = 0;
                // Variable-length content starts at byte 6. From here on, len is the moving read
                // cursor.
                int dataptr = 0 + 6 + i;
                int len = 0 + 6 + i;
                int j;
                // barcode is reset for every packet. Every other ref output keeps the caller's
                // value unless the packet carries a non-empty field for it.
                barcode = string.Empty;
                int type = data[5 + i];

                // Copies header bytes 0 to 2 and byte 4 into the reply header. SendData must hold
                // at least four bytes.
                for (j = 0; j < 3; j++)
                {
                    SendData[j] = data[j + i];
                }
                SendData[3] = data[4 + i];

                len = dataptr;
                // The serial number is a single byte, so nSerial ranges from 0 to 255 even though
                // it is a uint.
                nSerial = data[len];
                len = len + 1;
                byte dataFlag = 0;
                // nDataType
                System.Text.Encoding gbk;
                // Text fields are decoded as UTF-8 through the gbk variable. The one exception is
                // the supplier code in type 0x32, which uses GB2312.
                gbk = System.Text.Encoding.UTF8;

                // The data flag at byte 7 decides below whether any type-specific fields are
                // parsed at all.
                dataFlag = data[len];
                len = len + 1;
                string temp = string.Empty;

                // Type 80 (0x50) carries a two-byte big-endian record number, and every other type
                // carries one byte. Example: bytes 1 and 44 give 1*256+44 = 300.
                if (type == 80)
                {

                    int nRecordnoHigh, nRecordnoLow;
                    nRecordnoHigh = data[len];
                    len = len + 1;
                    nRecordnoLow = data[len];
                    len = len + 1;
                    recordno = nRecordnoHigh * 256 + nRecordnoLow;

                   
                }
                else
                {
                    // For every other type the record number fits in one byte, so it ranges from 0
                    // to 255.
                    recordno = data[len];
                    len = len + 1;
                }

                // nType, nDataType and recordno are set for every packet. Fields are parsed only
                // when the data flag is zero, so any other flag returns 4 with just the header
                // values.
                nType = type;
                nDataType = dataFlag;

                if (dataFlag == 0x00)
                {
                    // Each case reads all its length bytes first, then the field bytes in the same
                    // order. A zero length skips a field without moving len, so fields must follow
                    // exactly this order with no gaps.
                    switch (type)
                    {
                        case 0x32:
                            // Type 0x32 has thirteen one-byte lengths: serial number, barcode,
                            // shop code, applicant, supplier code, apply amount, send standard,
                            // price, sale price, start date, end date, terminal number and append
                            // flag.
                            int len1 = (int)data[len];
                            len = len + 1;
                            int len2 = (int)data[len];
                            len = len + 1;

                            int len3 = (int)data[len];
                            len = len + 1;

                            int len4 = (int)data[len];
                            len = len + 1;

                            int len5 = (int)data[len];
                            len = len + 1;

                            int len6 = (int)data[len];
                            len = len + 1;

                            int len7 = (int)data[len];
                            len = len + 1;

                            int len8 = (int)data[len];
                            len = len + 1;

                            int len9 = (int)data[len];
                            len = len + 1;

                            int len10 = (int)data[len];
                            len = len + 1;

                            int len11 = (int)data[len];
                            len = len + 1;

                            int len12 = (int)data[len];
                            len = len + 1;

                            int len13 = (int)data[len];
                            len = len + 1;

                            if (len1 > 0)
                            {
                                // GetString throws ArgumentOutOfRangeException when a length runs
                                // past the end of data. The outer catch turns that into -1, and
                                // fields parsed before it keep their new values.
                                temp = gbk.GetString(data, len, len1);
                                // Trim removes whitespace but not NUL characters, so padding is
                                // stripped by the Replace afterwards. For example, 'AB \0\0'
                                // becomes 'AB ', because the trailing NULs shielded the space from
                                // Trim.
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len1;
                            }
                            if (len2 > 0)
                            {
                                temp = gbk.GetString(data, len, len2);
                                barcode = temp.Trim().Replace("\0", "");
                                len = len + len2;
                            }
                            if (len3 > 0)
                            {
                                temp = gbk.GetString(data, len, len3);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len3;
                            }

                            if (len4 > 0)
                            {
                                temp = gbk.GetString(data, len, len4);
                                applyer = temp.Trim().Replace("\0", "");
                                len = len + len4;
                            }
                            if (len5 > 0)
                            {
                                temp = System.Text.Encoding.GetEncoding("GB2312").GetString(data, len, len5);
                                suppliercode = temp.Trim().Replace("\0", "");
                                len = len + len5;
                            }
                            if (len6 > 0)
                            {
                                temp = gbk.GetString(data, len, len6);
                                try
                                {
                                    // Double.Parse uses the current culture. Text that fails to
                                    // parse sets the amount to 0 instead of aborting the packet.
                                    applyamount = Double.Parse(temp);
                                }
                                catch
                                {
                                    applyamount = 0;
                                }

                                len = len + len6;
                            }
                            if (len7 > 0)
                            {
                                temp = gbk.GetString(data, len, len7);
                                try
                                {
                                    shopsendstd = Double.Parse(temp);
                                }
                                catch
                                {
                                    shopsendstd = 0;
                                }

                                len = len + len7;
                            }
                            if (len8 > 0)
                            {
                                temp = gbk.GetString(data, len, len8);
                                try
                                {
                                    price = Double.Parse(temp);
                                }
                                catch
                                {
                                    price = 0;
                                }
                                len = len + len8;
                            }

                            if (len9 > 0)
                            {
                                temp = gbk.GetString(data, len, len9);
                                try
                                {
                                    saleprice = Double.Parse(temp);
                                }
                                catch
                                { saleprice = 0; }

                                len = len + len9;
                            }

                            if (len10 > 0)
                            {
                                temp = gbk.GetString(data, len, len10);
                                startdate = temp.Trim().Replace("\0", "");
                                len = len + len10;
                            }

                            if (len11 > 0)
                            {
                                temp = gbk.GetString(data, len, len11);
                                enddate = temp.Trim().Replace("\0", "");
                                len = len + len11;
                            }

                            if (len12 > 0)
                            {
                                temp = gbk.GetString(data, len, len12);
                                // The terminal number is normalised through a double. So '007'
                                // becomes '7', and text that does not parse becomes '0'.
                                double pn = 0;
                                try
                                {
                                    pn = Double.Parse(temp);
                                }
                                catch { }
                                posno = pn.ToString();
                                len = len + len12;
                            }

                            if (len13 > 0)
                            {
                                temp = gbk.GetString(data, len, len13);
                                try
                                {
                                    // A non-numeric append flag falls back to 0 here. In types
                                    // 0x1B and 0x2A the same parse has no local catch, and failure
                                    // returns -1.
                                    appendflag = Int32.Parse(temp);
                                }
                                catch
                                {
                                    appendflag = 0;
                                }
                                len = len + len13;
                            }

                            break;
                        case 0x0A:
                            // Type 0x0A has two fields: the supplier code, then the shop code.
                            int len21 = (int)data[len];
                            len = len + 1;

                            int len22 = (int)data[len];
                            len = len + 1;

                            if (len21 > 0)
                            {
                                temp = gbk.GetString(data, len, len21);
                                suppliercode = temp.Trim().Replace("\0", "");
                                len = len + len21;
                            }
                            if (len22 > 0)
                            {
                                temp = gbk.GetString(data, len, len22);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len22;
                            }

                            break;
                        //48	a1103	获取商品名称/检验是否商品查询	yw_rfid/pda_a_goods_check
                        case 0x30:
                            // Type 0x30 has two fields: the supplier code, then a price. The price
                            // falls back to 0 on text that does not parse.
                            int len23 = (int)data[len];
                            len = len + 1;

                            int len24 = (int)data[len];
                            len = len + 1;

                            if (len23 > 0)
                            {
                                temp = gbk.GetString(data, len, len23);
                                suppliercode = temp.Trim().Replace("\0", "");
                                len = len + len23;
                            }
                            if (len24 > 0)
                            {
                                temp = gbk.GetString(data, len, len24);
                                price = 0;
                                try
                                {
                                    price = Double.Parse(temp);
                                }
                                catch 
                                {
                                    price = 0;
                                }

                                len = len + len24;
                            }

                            break;
                        //35	PDA不要单验收发起讯息	yw_rfid/pda_stk_getmaininfo
                        case 0x23:
                        case 0x29:
                            // Types 0x23 and 0x29 share one layout: shop code, terminal number and
                            // supplier code. The terminal number is kept as text here, without the
                            // numeric normalisation used in 0x32.
                            int len31 = (int)data[len];
                            len = len + 1;

                            int len32 = (int)data[len];
                            len = len + 1;

                            int len33 = (int)data[len];
                            len = len + 1;

                            if (len31 > 0)
                            {
                                temp = gbk.GetString(data, len, len31);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len31;
                            }
                            if (len32 > 0)
                            {
                                temp = gbk.GetString(data, len, len32);
                                posno = temp.Trim().Replace("\0", "");
                                len = len + len32;
                            }
                            if (len33 > 0)
                            {
                                temp = gbk.GetString(data, len, len33);
                                suppliercode = temp.Trim().Replace("\0", "");
                                len = len + len33;
                            }

                            break;
                        //64	a0101：门店编码上传ERP	yw_rfid/getshopcode_by_posno
                        case 0x15:
                        case 0x40:
                            // Types 0x15 and 0x40 have two fields: the shop code, then the
                            // terminal number.
                            int len41 = (int)data[len];
                            len = len + 1;

                            int len42 = (int)data[len];
                            len = len + 1;

                            if (len41 > 0)
                            {
                                temp = gbk.GetString(data, len, len41);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len41;
                            }

                            if (len42 > 0)
                            {
                                temp = gbk.GetString(data, len, len42);
                                posno = temp.Trim().Replace("\0", "");
                                len = len + len42;
                            }

                            break;
                        case 0x16:
                        case 0x17:
                        case 0x50:
                            // Types 0x16, 0x17 and 0x50 carry only a shop code. For 0x50, the
                            // two-byte record number was already read above.
                            int len51 = (int)data[len];

                            len = len + 1;
                            if (len51 > 0)
                            {
                                temp = gbk.GetString(data, len, len51);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len51;
                            }

                            break;
                        case 0x18:
                            // Type 0x18 carries only a discount number.
                            int len61 = (int)data[len];

                            len = len + 1;
                            if (len61 > 0)
                            {
                                temp = gbk.GetString(data, len, len61);
                                discountno = temp.Trim().Replace("\0", "");
                                len = len + len61;
                            }
                            break;
                        //40	a1101	PDA商品资料查询	yw_rfid/pda_a_goods_query
                        case 0x24:
                        case 0x28:
                            // Types 0x24 and 0x28 carry only a barcode.
                            int len71 = (int)data[len];

                            len = len + 1;
                            if (len71 > 0)
                            {
                                temp = gbk.GetString(data, len, len71);
                                barcode = temp.Trim().Replace("\0", "");
                                len = len + len71;
                            }
                            break;
                        case 0x19:
                            // Type 0x19 has nine lengths: shop code, shop type, barcode,
                            // union-apply setting, serial number, discount flag, discount number,
                            // start date and end date.
                            int len81 = (int)data[len];

                            len = len + 1;

                            int len82 = (int)data[len];
                            len = len + 1;

                            int len83 = (int)data[len];
                            len = len + 1;

                            int len84 = (int)data[len];
                            len = len + 1;

                            int len85 = (int)data[len];
                            len = len + 1;

                            int len86 = (int)data[len];
                            len = len + 1;

                            int len87 = (int)data[len];
                            len = len + 1;

                            int len88 = (int)data[len];
                            len = len + 1;

                            int len89 = (int)data[len];
                            len = len + 1;

                            if (len81 > 0)
                            {
                                temp = gbk.GetString(data, len, len81);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len81;
                            }
                            if (len82 > 0)
                            {
                                temp = gbk.GetString(data, len, len82);
                                try
                                {
                                    // A shop type that does not parse falls back to 0 here. Types
                                    // 0x1A and 0x1B parse the same field without this fallback.
                                    ShopType = Int32.Parse(temp);
                                }
                                catch
                                {
                                    ShopType = 0;
                                }
                                len = len + len82;
                            }
                            if (len83 > 0)
                            {
                                temp = gbk.GetString(data, len, len83);
                                barcode = temp.Trim().Replace("\0", "");
                                len = len + len83;
                            }

                            if (len84 > 0)
                            {
                                temp = gbk.GetString(data, len, len84);
                                try
                                {
                                    Can_uniongoods_apply = Int32.Parse(temp);
                                }
                                catch
                                {
                                    Can_uniongoods_apply = 0;
                                }
                                len = len + len84;
                            }
                            if (len85 > 0)
                            {
                                temp = gbk.GetString(data, len, len85);
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len85;
                            }
                            if (len86 > 0)
                            {
                                temp = gbk.GetString(data, len, len86);
                                // This parse has no local catch. A non-numeric discount flag
                                // therefore stops parsing, and the method returns -1.
                                discountflag = Int32.Parse(temp);
                                len = len + len86;
                            }

                            if (len87 > 0)
                            {
                                temp = gbk.GetString(data, len, len87);
                                discountno = temp.Trim().Replace("\0", "");
                                len = len + len87;
                            }
                            // This runs after the discount number is read. A zero discount flag
                            // always clears it, including a 0 left by the caller when the packet
                            // omits the flag.
                            if (discountflag == 0)
                            {
                                discountno = string.Empty;
                            }
                            if (len88 > 0)
                            {
                                temp = gbk.GetString(data, len, len88);
                                startdate = temp.Trim().Replace("\0", "");
                                len = len + len88;
                            }
                            if (len89 > 0)
                            {
                                temp = gbk.GetString(data, len, len89);
                                enddate = temp.Trim().Replace("\0", "");
                                len = len + len89;
                            }
                            break;
                        case 0x1A:
                            // Type 0x1A has five fields: shop code, shop type, barcode, send
                            // standard and apply amount. The two amounts fall back to 0, but a bad
                            // shop type returns -1.
                            int len91 = (int)data[len];
                            len = len + 1;
                            int len92 = (int)data[len];
                            len = len + 1;
                            int len93 = (int)data[len];
                            len = len + 1;
                            int len94 = (int)data[len];
                            len = len + 1;
                            int len95 = (int)data[len];
                            len = len + 1;
                            if (len91 > 0)
                            {
                                temp = gbk.GetString(data, len, len91);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len91;
                            }
                            if (len92 > 0)
                            {
                                temp = gbk.GetString(data, len, len92);
                                ShopType = Int32.Parse(temp);
                                len = len + len92;
                            }

                            if (len93 > 0)
                            {
                                temp = gbk.GetString(data, len, len93);
                                // Trimming before advancing len and removing NULs after it gives
                                // the same value as the other fields.
                                barcode = temp.Trim();
                                len = len + len93;
                                barcode = barcode.Replace("\0", "");
                            }
                            if (len94 > 0)
                            {
                                temp = gbk.GetString(data, len, len94);
                                try
                                {
                                    shopsendstd = Double.Parse(temp);
                                }
                                catch
                                {
                                    shopsendstd = 0;
                                }
                                len = len + len94;
                            }
                            if (len95 > 0)
                            {
                                temp = gbk.GetString(data, len, len95);
                                try
                                {
                                    applyamount = Double.Parse(temp);
                                }
                                catch
                                {
                                    applyamount = 0;
                                }
                                len = len + len95;
                            }

                            break;
                        case 0x1B:
                            // Type 0x1B has seven fields: serial number, shop code, shop type,
                            // applicant, discount flag, discount number and append flag. None of
                            // its three integer parses has a fallback, so bad text returns -1.
                            int len101 = (int)data[len];
                            len = len + 1;
                            int len102 = (int)data[len];
                            len = len + 1;
                            int len103 = (int)data[len];
                            len = len + 1;

                            int len104 = (int)data[len];
                            len = len + 1;
                            int len105 = (int)data[len];
                            len = len + 1;
                            int len106 = (int)data[len];
                            len = len + 1;
                            int len107 = (int)data[len];
                            len = len + 1;

                            if (len101 > 0)
                            {
                                temp = gbk.GetString(data, len, len101);
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len101;
                            }
                            if (len102 > 0)
                            {
                                temp = gbk.GetString(data, len, len102);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len102;
                            }
                            if (len103 > 0)
                            {
                                temp = gbk.GetString(data, len, len103);
                                ShopType = Int32.Parse(temp);
                                len = len + len103;
                            }
                            if (len104 > 0)
                            {
                                temp = gbk.GetString(data, len, len104);
                                applyer = temp.Trim().Replace("\0", "");
                                len = len + len104;
                            }
                            if (len105 > 0)
                            {
                                temp = gbk.GetString(data, len, len105);
                                discountflag = Int32.Parse(temp);
                                len = len + len105;
                            }
                            if (len106 > 0)
                            {
                                temp = gbk.GetString(data, len, len106);
                                discountno = temp.Trim().Replace("\0", "");
                                len = len + len106;
                            }
                            if (len107 > 0)
                            {
                                temp = gbk.GetString(data, len, len107);
                                appendflag = Int32.Parse(temp);
                                len = len + len107;
                            }

                            break;
                        case 0x22:
                        case 0x25:
                            // Types 0x22 and 0x25 have two fields: the shop code, then the serial
                            // number.
                            int len111 = (int)data[len];
                            len = len + 1;
                            int len112 = (int)data[len];
                            len = len + 1;

                            if (len111 > 0)
                            {
                                temp = gbk.GetString(data, len, len111);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len111;
                            }
                            if (len112 > 0)
                            {
                                temp = gbk.GetString(data, len, len112);
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len112;
                            }

                            break;
                        case 0x26:
                            // Type 0x26 has two fields: the serial number, then the barcode.
                            int len113 = (int)data[len];
                            len = len + 1;
                            int len114 = (int)data[len];
                            len = len + 1;
                            if (len113 > 0)
                            {
                                temp = gbk.GetString(data, len, len113);
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len113;
                            }
                            if (len114 > 0)
                            {
                                temp = gbk.GetString(data, len, len114);
                                barcode = temp.Trim().Replace("\0", "");
                                len = len + len114;
                            }
                            break;
                        case 0x27:
                            // Type 0x27 has three fields: supplier code, barcode and price. The
                            // price defaults to 0 on bad text.
                            int len115 = (int)data[len];
                            len = len + 1;
                            int len116 = (int)data[len];
                            len = len + 1;
                            int len117 = (int)data[len];
                            len = len + 1;
                            if (len115 > 0)
                            {
                                temp = gbk.GetString(data, len, len115);
                                suppliercode = temp.Trim().Replace("\0", "");
                                len = len + len115;
                            }
                            if (len116 > 0)
                            {
                                temp = gbk.GetString(data, len, len116);
                                barcode = temp.Trim().Replace("\0", "");
                                len = len + len116;
                            }
                            if (len117 > 0)
                            {
                                temp = gbk.GetString(data, len, len117);
                                price = 0;
                                try
                                {
                                    price = Double.Parse(temp);
                                }
                                catch
                                {
                                    price = 0;
                                }
                                len = len + len117;
                            }
                            break;
                        case 0x2A:
                            // Type 0x2A has eight lengths: serial number, barcode, append flag,
                            // apply amount, send standard, price, start date and applicant. No end
                            // date is read for this type.
                            int len119 = (int)data[len];
                            len = len + 1;
                            int len120 = (int)data[len];
                            len = len + 1;
                            int len121 = (int)data[len];
                            len = len + 1;
                            int len122 = (int)data[len];
                            len = len + 1;
                            int len123 = (int)data[len];
                            len = len + 1;
                            int len124 = (int)data[len];
                            len = len + 1;
                            int len125 = (int)data[len];
                            len = len + 1;
                            int len126 = (int)data[len];
                            len = len + 1;
                            if (len119 > 0)
                            {
                                temp = gbk.GetString(data, len, len119);
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len119;
                            }
                            if (len120 > 0)
                            {
                                temp = gbk.GetString(data, len, len120);
                                barcode = temp.Trim().Replace("\0", "");
                                len = len + len120;
                            }
                            if (len121 > 0)
                            {
                                temp = gbk.GetString(data, len, len121);
                                appendflag = Int32.Parse(temp);
                                len = len + len121;
                            }
                            if (len122 > 0)
                            {
                                temp = gbk.GetString(data, len, len122);
                                try
                                {
                                    applyamount = Double.Parse(temp);
                                }
                                catch
                                {
                                    applyamount = 0;
                                }
                                len = len + len122;
                            }
                            if (len123 > 0)
                            {
                                temp = gbk.GetString(data, len, len123);
                                try
                                {
                                    shopsendstd = Double.Parse(temp);
                                }
                                catch
                                {
                                    shopsendstd = 0;
                                }
                                len = len + len123;
                            }
                            if (len124 > 0)
                            {
                                temp = gbk.GetString(data, len, len124);
                                try
                                {
                                    price = Double.Parse(temp);
                                }
                                catch
                                {
                                    price = 0;
                                }
                                len = len + len124;
                            }
                            if (len125 > 0)
                            {
                                temp = gbk.GetString(data, len, len125);
                                startdate = temp.Trim().Replace("\0", "");
                                len = len + len125;
                            }
                            if (len126 > 0)
                            {
                                temp = gbk.GetString(data, len, len126);
                                applyer = temp.Trim().Replace("\0", "");
                                len = len + len126;
                            }
                            break;
                        case 0x31:
                            // Type 0x31 has four fields: serial number, shop code, supplier code
                            // and applicant.
                            int len131 = (int)data[len];
                            len = len + 1;
                            int len132 = (int)data[len];
                            len = len + 1;
                            int len133 = (int)data[len];
                            len = len + 1;
                            int len134 = (int)data[len];
                            len = len + 1;
                            if (len131 > 0)
                            {
                                temp = gbk.GetString(data, len, len131);
                                Serial_number = temp.Trim().Replace("\0", "");
                                len = len + len131;
                            }
                            if (len132 > 0)
                            {
                                temp = gbk.GetString(data, len, len132);
                                shopCode = temp.Trim().Replace("\0", "");
                                len = len + len132;
                            }
                            if (len133 > 0)
                            {
                                temp = gbk.GetString(data, len, len133);
                                suppliercode = temp.Trim().Replace("\0", "");
                                len = len + len133;
                            }
                            if (len134 > 0)
                            {
                                temp = gbk.GetString(data, len, len134);
                                applyer = temp.Trim().Replace("\0", "");
                                len = len + len134;
                            }
                            break;

                        // Unknown types read no fields and still return 4.
                        default:
                            break;
                    }
                }
            }
            catch (Exception er)
            {
                // Any exception is logged and reported as -1. That includes index overruns from
                // short packets and integer parses without a fallback. Ref values set before the
                // failure keep their new values.
                Boundary.EAI.ClsFormInfo.LogError(er);
                return -1;
            }

            return 4;
        }

        /// <summary>
        /// 更新入库单号
        /// </summary>
        /// <param name="data">指令包</param>
        /// <param name="start">起始位置</param>
        /// <param name="Shopcode">门店编码</param>
        /// <param name="orderno">入库单号</param>
        /// <returns></returns>
        public static int changed_inorderno(byte[] data, int start, string Shopcode, string orderno)
        {

            // Looks up a receipt order through pro_changed_inorderno. The reply has five
            // zero-terminated fields: department, supplier code, supplier name, flag and message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[7];

            prm = new OleDbParameter("@gShopcode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Shopcode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@orderno ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = orderno;
            oleParam[1] = prm;

            prm = new OleDbParameter("@deptcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[2] = prm;

            prm = new OleDbParameter("@suppliercode ", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[3] = prm;

            prm = new OleDbParameter("@suppliername ", OleDbType.VarChar, 100);
            prm.Direction = ParameterDirection.Output;
            oleParam[4] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[5] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[6] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_changed_inorderno", CommandType.StoredProcedure, oleParam);

            int j = start;
            // Outputs start at index 2. An output that comes back as DBNull becomes an empty field
            // and costs one terminator byte.
            string output_1 = oleParam[2].Value.ToString();
            string output_2 = oleParam[3].Value.ToString();
            string output_3 = oleParam[4].Value.ToString();
            string output_4 = oleParam[5].Value.ToString();
            string output_5 = oleParam[6].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            // Fields are written in the order output_1 to output_5, so the department comes first
            // and the message last.
            bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_3);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;
            bytes = System.Text.Encoding.Default.GetBytes(output_4);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_5);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            data[start] = (byte)iSum;
            return (j);
        }

        /// <summary>
        /// 检查商品
        /// </summary>
        /// <param name="data">指令包</param>
        /// <param name="start">起始位置</param>
        /// <param name="orderno">入库单号</param>
        /// <param name="gdsincode">商品条码</param>
        /// <returns></returns>
        public static int inorder_check_goods(byte[] data, int start, string orderno, string gdsincode)
        {
            // Checks a barcode against a receipt order. @gdsincode is InputOutput, so the reply
            // echoes the code the procedure leaves there after the call.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[11];

            prm = new OleDbParameter("@orderno ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = orderno;
            oleParam[0] = prm;

            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.InputOutput;
            prm.Value = gdsincode;
            oleParam[1] = prm;

            prm = new OleDbParameter("@gdsname ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[2] = prm;

            prm = new OleDbParameter("@amount", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[3] = prm;

            prm = new OleDbParameter("@arriveamount ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[4] = prm;

            prm = new OleDbParameter("@inprice", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[5] = prm;

            prm = new OleDbParameter("@presentamount ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[6] = prm;

            // producedate is the only date output. The loop below formats its value instead of
            // sending ToString's default text.
            prm = new OleDbParameter("@producedate", OleDbType.DBDate, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[7] = prm;

            prm = new OleDbParameter("@qualitycontrol ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[8] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[9] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[10] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_inorder_check_goods", CommandType.StoredProcedure, oleParam);

            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            string temp = string.Empty;
            // Emits indexes 2 to 10 in order and inserts the goods code after index 8. That gives
            // ten fields: name, amount, arrived, price, present amount, produce date, quality
            // control, goods code, flag and message.
            for (int i = 2; i <= 10; i++)
            {
                temp = oleParam[i].Value.ToString();
                // An empty string means DBNull, so only a present date is cast and reformatted
                // with ClsGlobal.dtShortFormat. The cast requires the provider to return a
                // DateTime.
                if((i == 7)&&(temp.Length>0))
                {
                    temp = ((DateTime)oleParam[i].Value).ToString(ClsGlobal.dtShortFormat);
                }
                bytes = System.Text.Encoding.Default.GetBytes(temp);
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
                // The goods code is inserted here so it sits between the quality-control field and
                // the flag. It is read from index 1 after the call.
                if (i == 8)
                {
                    temp = oleParam[1].Value.ToString();
                    bytes = System.Text.Encoding.Default.GetBytes(temp);
                    for (int k = 0; k < bytes.Length; k++)
                    {
                        data[j + k] = bytes[k];
                    }

                    j = j + bytes.Length;
                    iSum = iSum + bytes.Length;
                    data[j] = 0;
                    j = j + 1;
                    iSum = iSum + 1;
                }

            }

            data[start] = (byte)iSum;
            return (j);
        }

        /// <summary>
        /// 修改商品进价
        /// </summary>
        /// <param name="data">指令数据</param>
        /// <param name="start">起始位置</param>
        /// <param name="suppliercode">供应商</param>
        /// <param name="gdsincode">商品编码</param>
        /// <param name="inprice">进价</param>
        /// <returns></returns>
        public static int changed_inprice(byte[] data, int start, string suppliercode, string gdsincode, double inprice)
        {
            // Updates a supplier's purchase price for one goods code through pro_changed_inprice.
            // The reply carries the flag and the message only.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[5];

            prm = new OleDbParameter("@suppliercode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = suppliercode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@gdsincode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = gdsincode;
            oleParam[1] = prm;

            prm = new OleDbParameter("@inprice ", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = inprice;
            oleParam[2] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[3] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[4] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_changed_inprice", CommandType.StoredProcedure, oleParam);

            int j = start;
            string output_1 = oleParam[3].Value.ToString();
            string output_2 = oleParam[4].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            // With flag 1 and an empty message, the bytes are 3, '1', 0, 0, and the method returns
            // start+4.
            bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            data[start] = (byte)iSum;
            return (j);
        }

        /// <summary>
        /// 生成入库单
        /// </summary>
        /// <param name="data">指令包</param>
        /// <param name="start">起始位置</param>
        /// <param name="orderno">入库单号</param>
        /// <param name="gdsincode">商品编码</param>
        /// <param name="addup">0-退回重新收货  1-补数  2-覆盖</param>
        /// <param name="arriveamount">收货数量</param>
        /// <param name="presentamount">赠品数量</param>
        /// <param name="inprice">进价</param>
        /// <param name="producedate">生产日期</param>
        /// <param name="username">职员编号</param>
        /// <returns></returns>
        public static int insert_inorder(byte[] data, int start, string orderno, string gdsincode, int addup,
                                          double arriveamount, double presentamount, double inprice,
                                          string producedate, string username)
        {
            // Records received goods against an order through pro_insert_inorder. The reply
            // carries the flag and the message only.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[10];

            prm = new OleDbParameter("@orderno ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = orderno;
            oleParam[0] = prm;

            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = gdsincode;
            oleParam[1] = prm;

            // addup goes to the procedure as given. No value range is checked before the call.
            prm = new OleDbParameter("@addup", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = addup;
            oleParam[2] = prm;

            prm = new OleDbParameter("@arriveamount ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = arriveamount;
            oleParam[3] = prm;

            prm = new OleDbParameter("@presentamount ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = presentamount;
            oleParam[4] = prm;

            prm = new OleDbParameter("@inprice", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = inprice;
            oleParam[5] = prm;

            prm = new OleDbParameter("@producedate", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = producedate;
            oleParam[6] = prm;

            prm = new OleDbParameter("@username", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = username;
            oleParam[7] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[8] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[9] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_insert_inorder", CommandType.StoredProcedure, oleParam);

            int j = start;
            // Only the flag and the message come back. For example, flag 0 with message 'X'
            // encodes as 4, '0', 0, 'X', 0.
            string output_1 = oleParam[8].Value.ToString();
            string output_2 = oleParam[9].Value.ToString();

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            bytes = System.Text.Encoding.Default.GetBytes(output_2);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;

            data[start] = (byte)iSum;
            return (j);
        }

        public static int login(byte[] data, int start, string userid, string password)
        {
            // Checks a user code and password with pro_login. The reply carries the user name, the
            // flag and the message, taken from indexes 2 to 4.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[5];
            prm = new OleDbParameter("@usercode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = userid;
            oleParam[0] = prm;
            prm = new OleDbParameter("@userpass", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = password;
            oleParam[1] = prm;
            prm = new OleDbParameter("@username", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[2] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[3] = prm;
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[4] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_login", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 2; i <= 4; i++)
            {
                // Each output goes through ToString, so the SmallInt flag arrives as decimal text,
                // and a DBNull user name becomes an empty field.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            // As in every reply here, the length byte covers only the fields, so the receiver
            // reads data[start] bytes after it.
            data[start] = (byte)iSum;
            return (j);
        }


        public static int check_inorderno(byte[] data, int start, string shopcode, string discountno)
        {
            // Validates an order number for a shop, binding the discountno argument to @orderno.
            // The reply has five fields from indexes 2 to 6: department, supplier code, supplier
            // name, flag and message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[7];
 
            prm = new OleDbParameter("@gShopcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopcode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@orderno", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = discountno;
            oleParam[1] = prm;

            prm = new OleDbParameter("@deptcode", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[2] = prm;

            prm = new OleDbParameter("@suppliercode", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[3] = prm;

            prm = new OleDbParameter("@suppliername", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[4] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[5] = prm;
 
            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[6] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_check_inorderno", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 2; i <= 6; i++)
            {
                // Example: department 'D1', supplier 'S9', empty name, flag 1 and empty message
                // give 3+3+1+2+1 = 10 as the length byte.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }

        public static int check_supplier(byte[] data, int start, string shopcode, string posno, string suppliercode)
        {
            // Validates a supplier for a shop and terminal through pro_check_supplier. The reply
            // has four fields from indexes 3 to 6: supplier name, a serial number, flag and
            // message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[7];
 
            prm = new OleDbParameter("@gShopcode ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopcode;
            oleParam[0] = prm;
            prm = new OleDbParameter("@posno", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = posno;
            oleParam[1] = prm;

            prm = new OleDbParameter("@suppliercode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = suppliercode;
            oleParam[2] = prm;

            prm = new OleDbParameter("@suppliername", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[3] = prm;

            prm = new OleDbParameter("@serial_number", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[4] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[5] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[6] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_check_supplier", CommandType.StoredProcedure, oleParam);
            int j = start;
            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 3; i <= 6; i++)
            {
                // Fields follow array order, so the supplier name always comes first and the
                // message last, whatever the flag says.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }
        public static int goods_getgdsname(byte[] data, int start, string barcode)
        {
            // Fetches the goods name for a barcode. The loop starts at index 0, so the reply
            // begins with the InputOutput goods code as the procedure left it, followed by name,
            // flag and message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[4];

            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.InputOutput;
            prm.Value = barcode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@gdsname", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[1] = prm;
        
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[2] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[3] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_goods_getgdsname", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 0; i <= 3; i++)
            {
                // The goods code is echoed even though it was an input, which makes four fields
                // where most lookups send three.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }
        public static int goods_check_seasoncircle(byte[] data, int start, string barcode)
        {
            // Runs pro_goods_check_seasoncircle for one goods code and replies with just its flag
            // and message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[3];

            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = barcode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[1] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[2] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_goods_check_seasoncircle", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 1; i <= 2; i++)
            {
                // Example: flag 0 and message 'E' encode as 4, '0', 0, 'E', 0, and the method
                // returns start+5.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }
        public static int no_inorder_check_goods(byte[] data, int start, string shopcode, string posno, string suppliercode)
        {
            // The three inputs bind to @orderdept, @gdsincode and @suppliercode in that order,
            // with posno feeding @gdsincode. Indexes 3 to 10 return main department, price,
            // stock-in standard, tax rate, quality days, sale price, flag and message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[11];
 
            prm = new OleDbParameter("@orderdept ", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopcode;
            oleParam[0] = prm;
            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = posno;
            oleParam[1] = prm;

            prm = new OleDbParameter("@suppliercode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = suppliercode;
            oleParam[2] = prm;

            prm = new OleDbParameter("@maindept", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[3] = prm;

            prm = new OleDbParameter("@inprice", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[4] = prm;

            prm = new OleDbParameter("@stockinstd", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[5] = prm;

            prm = new OleDbParameter("@intaxrate", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[6] = prm;

            prm = new OleDbParameter("@qcdays", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[7] = prm;

            prm = new OleDbParameter("@saleprice", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Output;
            oleParam[8] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[9] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[10] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_no_inorder_check_goods", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 3; i <= 10; i++)
            {
                // All six figures are declared VarChar, so they are sent as the procedure's own
                // text, with no culture formatting applied here.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }

        public static int salequery_bygdsincode(byte[] data, int start, string shopcode, string barcode)
        {
            // Queries sales and stock figures for one goods code in a shop. Every figure is
            // declared VarChar, so the reply is ten text fields from indexes 2 to 11.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[12];
            prm = new OleDbParameter("@shopcode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopcode;
            oleParam[0] = prm;

            prm = new OleDbParameter("@gdsincode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = barcode;
            oleParam[1] = prm;
            prm = new OleDbParameter("@gdsname", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[2] = prm;

            prm = new OleDbParameter("@nowamount", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[3] = prm;

            prm = new OleDbParameter("@inroadamount", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[4] = prm;

            prm = new OleDbParameter("@applyroadamount", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[5] = prm;

            prm = new OleDbParameter("@sendroadamount", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[6] = prm;

            prm = new OleDbParameter("@shopprice", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[7] = prm;

            prm = new OleDbParameter("@shopmemprice", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[8] = prm;

            prm = new OleDbParameter("@nowsalemoney", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Output;
            oleParam[9] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[10] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[11] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_salequery_bygdsincode", CommandType.StoredProcedure, oleParam);
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            // Ten fields each add at least one terminator, so even all-empty outputs give a length
            // byte of 10. Long values reach the 255 limit sooner here than in the shorter replies.
            for (int i = 2; i <= 11; i++)
            {
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }

        public static int amount_check(byte[] data, int start, string billname, double qty)
        {
            // Checks a quantity against a named bill through pro_amount_check. The reply carries
            // the flag and the message.
            OleDbParameter prm;

            OleDbParameter[] oleParam = new OleDbParameter[4];
 
            prm = new OleDbParameter("@billname", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = billname;
            oleParam[0] = prm;

            prm = new OleDbParameter("@amount", OleDbType.Double, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = qty;
            oleParam[1] = prm;

            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[2] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[3] = prm;

            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_amount_check", CommandType.StoredProcedure, oleParam);

            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 2; i <= 3; i++)
            {
                // Only indexes 2 and 3, the flag and the message, are sent. The bill name and
                // quantity are not echoed.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }

        public static int insert_no_inorder(byte[] data, int start, string Serial_number, string deptcode, string suppliercode, string applyer)
        {
            // Creates an order-less receipt header from the serial number, department, supplier
            // and recorder, binding the applyer argument to @recorder.
            OleDbParameter prm;
            OleDbParameter[] oleParam = new OleDbParameter[6];
            prm = new OleDbParameter("@Serial_number", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = Serial_number;
            oleParam[0] = prm;
            prm = new OleDbParameter("@deptcode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = deptcode;
            oleParam[1] = prm;
            prm = new OleDbParameter("@suppliercode ", OleDbType.VarChar, 10);
            prm.Direction = ParameterDirection.Input;
            prm.Value = suppliercode;
            oleParam[2] = prm;
            prm = new OleDbParameter("@recorder ", OleDbType.VarChar, 100);
            prm.Direction = ParameterDirection.Input;
            prm.Value = applyer;
            oleParam[3] = prm;
            prm = new OleDbParameter("@flag ", OleDbType.SmallInt, 10);
            prm.Direction = ParameterDirection.Output;
            prm.Value = 1;
            oleParam[4] = prm;

            prm = new OleDbParameter("@msgerr", OleDbType.VarChar, 50);
            prm.Direction = ParameterDirection.Output;
            prm.Value = "";
            oleParam[5] = prm;
            // 使用当前流程执行过程
            ClsGlobal.objDataConnect.CallSQLSP("pro_insert_no_inorder", CommandType.StoredProcedure, oleParam);

            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;
            for (int i = 4; i <= 5; i++)
            {
                // The reply is just the flag and the message from indexes 4 and 5.
                bytes = System.Text.Encoding.Default.GetBytes(oleParam[i].Value.ToString());
                for (int k = 0; k < bytes.Length; k++)
                {
                    data[j + k] = bytes[k];
                }

                j = j + bytes.Length;
                iSum = iSum + bytes.Length;
                data[j] = 0;
                j = j + 1;
                iSum = iSum + 1;
            }

            data[start] = (byte)iSum;
            return (j);
        }

        public static int insert_inorderdtl(byte[] data, int start, string Serial_number, string barcode, string shopCode,
                                            string applyer, string applyername, double applyamount, 
                                            double presentamount, double price, double saleprice,
                                            string startdate, string enddate, string sinrate,int appendflag,int serialno)
        {

            // Looks for an existing detail line with the same serial number and goods code. The
            // result decides whether to insert a line, add to one, or replace one.
            string strSql = "select * from pda_inorderdtl where serial_number=" + ClsCommon.GetSqlString(Serial_number) + " and gdscode=" + ClsCommon.GetSqlString(barcode);
            DataSet temp = ClsGlobal.objDataConnect.DataQuery(strSql);

            string output_1 = string.Empty;
            bool bInsert = true;
            // sinrate must parse as a double in the current culture. A bad value throws here,
            // after the lookup but before any write, and the exception reaches the caller.
            double dSinrate = double.Parse(sinrate);
            // Money values are computed once for every branch. Example: price 11.3, rate '0.13',
            // amount 5 and sale price 15 give in_total 56.5, in_pure 11.3/1.13 = 10, in_total_pure
            // 50 and sale_total 75.
            double in_total = price * applyamount;
            double in_pure = price / (1+dSinrate);
            // in_pure is rounded to six decimals before the multiply, so in_total_pure is the
            // amount times the rounded unit price.
            in_pure = Math.Round(in_pure, 6);
            double in_total_pure = in_pure * applyamount;
            double sale_total = saleprice * applyamount;

            if ((temp != null) && (temp.Tables.Count > 0) && (temp.Tables[0].Rows.Count > 0))
            {
                // appendflag decides what happens to an existing line. 0 leaves it and reports
                // '1'. 1 adds the new figures to it. 2 deletes it and then inserts a fresh line.
                // Any other value leaves bInsert true, so a second line is inserted.
                switch (appendflag)
                {
                    case 0:
                        output_1 = "1";
                        bInsert = false;
                        break;
                    case 1:
                        // The update adds to the stored quantities and money instead of replacing
                        // them. Sending the same packet twice with flag 1 therefore doubles the
                        // added figures.
                        strSql = "update pda_inorderdtl set arriveAmount=arriveAmount+" + ClsCommon.GetSqlString(applyamount)
                            + ", presentamount=presentamount+" + ClsCommon.GetSqlString(presentamount)
                            + ", arriveInMoneyIO=arriveInMoneyIO+" + ClsCommon.GetSqlString(in_total)
                            + ", arriveInMoneyIO_nt=arriveInMoneyIO_nt+" + ClsCommon.GetSqlString(in_total_pure)
                            + ", arriveMoneyIO=arriveMoneyIO+" + ClsCommon.GetSqlString(sale_total)
                            + "  where serial_number=" + ClsCommon.GetSqlString(Serial_number)
                            + " and gdscode=" + ClsCommon.GetSqlString(barcode);
                        ClsGlobal.objDataConnect.DataExecute(strSql);
                        output_1 = "1";
                        bInsert = false;
                        break;
                    // bInsert is not cleared here, so control falls through to the insert below
                    // with the new values.
                    case 2:
                        strSql = "delete pda_inorderdtl where serial_number=" + ClsCommon.GetSqlString(Serial_number)
                            + " and gdscode=" + ClsCommon.GetSqlString(barcode);
                        ClsGlobal.objDataConnect.DataExecute(strSql);

                        break;
                    default:
                        break;
                }

            }

            if (bInsert)
            {
                // The sixteen columns must line up with the values appended below, ending with
                // goodslineno from serialno and intaxrate from the parsed rate.
                strSql = "Insert into pda_inorderdtl (serial_number,gdscode,Maindept ,buyercode,buyername,arriveAmount,presentamount,inprice,arriveInMoneyIO,Inprice_nt,arriveInMoneyIO_nt,arriveMoneyIO,productdate,qualitydate,goodslineno,intaxrate) values(";
                strSql = strSql + ClsCommon.GetSqlString(Serial_number) + ",";
                strSql = strSql + ClsCommon.GetSqlString(barcode) + ",";
                strSql = strSql + ClsCommon.GetSqlString(shopCode) + ",";
                strSql = strSql + ClsCommon.GetSqlString(applyer) + ",";
                strSql = strSql + ClsCommon.GetSqlString(applyername) + ",";
                strSql = strSql + ClsCommon.GetSqlString(applyamount) + ",";
                strSql = strSql + ClsCommon.GetSqlString(presentamount) + ",";
                strSql = strSql + ClsCommon.GetSqlString(price) + ",";
                strSql = strSql + ClsCommon.GetSqlString(in_total) + ",";
                strSql = strSql + ClsCommon.GetSqlString(in_pure) + ",";
                strSql = strSql + ClsCommon.GetSqlString(in_total_pure) + ",";
                strSql = strSql + ClsCommon.GetSqlString(sale_total) + ",";
                // Date fields: an empty value becomes SQL null, ten or more characters are quoted
                // as given, and shorter values go through GetShortDateSqlValue.
                if (startdate.Length == 0)
                {
                    strSql = strSql + "null,";
                }
                else
                    if (startdate.Length >= 10)
                    {
                        strSql = strSql + ClsCommon.GetSqlString(startdate) + ",";
                    }
                    else
                    {
                        strSql = strSql + GetShortDateSqlValue(startdate) + ",";
                    }

                if (enddate.Length == 0)
                {
                    strSql = strSql + "null,";
                }
                else
                    if (enddate.Length >= 10)
                    {
                        strSql = strSql + ClsCommon.GetSqlString(enddate) + ",";
                    }
                    else
                    {
                        strSql = strSql + GetShortDateSqlValue(enddate) + ",";
                    }

                strSql = strSql + ClsCommon.GetSqlString(serialno) + ",";

                // The rate is appended with the default double-to-string conversion of the current
                // culture, not through GetSqlString.
                strSql = strSql + dSinrate + ")";
                try
                {
                    // DataExecute's boolean becomes '1' or '0'. An exception is logged together
                    // with the SQL text and also yields '0'.
                    if (ClsGlobal.objDataConnect.DataExecute(strSql))
                    {
                        output_1 = "1";
                    }
                    else
                    {
                        output_1 = "0";
                    }
                }
                catch (Exception er)
                {
                    Boundary.EAI.ClsFormInfo.LogError(er);
                    Boundary.EAI.ClsFormInfo.LogInfo(strSql);
                    output_1 = "0";
                }

            }


            // The reply holds one field, '1' or '0', encoded as 2, '1', 0. If the line existed and
            // appendflag was 0, '1' is sent without any write.
            int j = start;

            data[start] = 0;
            j = start + 1;
            int iSum = 0;
            byte[] bytes;


            bytes = System.Text.Encoding.Default.GetBytes(output_1);
            for (int i = 0; i < bytes.Length; i++)
            {
                data[j + i] = bytes[i];
            }

            j = j + bytes.Length;
            iSum = iSum + bytes.Length;
            data[j] = 0;
            j = j + 1;
            iSum = iSum + 1;


            data[start] = (byte)iSum;
            return (j);
        }
        private static string GetShortDateSqlValue(string value)
        {
            // Short text that parses as a number under invariant rules is emitted unquoted in
            // round-trip form, so '12345' stays 12345 and '1e3' becomes 1000. Anything else is
            // quoted through GetSqlString.
            double number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString("R", CultureInfo.InvariantCulture);
            }
            return ClsCommon.GetSqlString(value);
        }

        public static DataTable get_chkgoods(string shopcode)
        {

            // Returns the first table of pro_get_chkgoods for a shop. Unlike get_discountnos there
            // is no catch, so provider errors propagate, and a call that yields no table throws on
            // Tables[0].
            OleDbCommand cmd = new OleDbCommand("pro_get_chkgoods", ClsGlobal.objDataConnect.getConnection());
            cmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter prm;
            prm = cmd.Parameters.Add("@gShopcode", OleDbType.VarChar, 20);
            prm.Direction = ParameterDirection.Input;
            prm.Value = shopcode;

            DataSet dataset = new DataSet();
            OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
            adapter.Fill(dataset);
            return dataset.Tables[0];
        }
        public static DataTable get_goods(string shopcode)
        {
            //收货端要查询商品信息，使用我们自己的数据库
            string strSql = "SELECT cgoodsID AS gdsincode, cbarcode AS stripecode,  foutprice_1 as deptcode, cgoodsname AS gdsname FROM GOODS  where 1=1 ";
            // Shorter barcodes sort first, then by text, so '9', '10' and '100' come out in
            // numeric order. Goods codes are then ordered the same way.
            strSql += " order by len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";

            // Reads through objTempDataConnect, not the objDataConnect used elsewhere. The aliases
            // give the columns the names get_chkgoodsFile reads, with deptcode taken from
            // foutprice_1.
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }
        public static int get_chkgoodsFile(bool isLocal,String filepathname, string shopcode)
        {
            //先把数据取回来
            DataTable dt = null;
            // isLocal picks the source: either the local GOODS table, with values left untrimmed,
            // or pro_get_chkgoods, with every value trimmed.
            if (isLocal)
            {
                dt = get_goods(shopcode);
            }
            else
            {
                dt =get_chkgoods(shopcode);
            }
            
            // Return values: -1 means no table, -2 a failure while writing records, and otherwise
            // the row count, which is 0 for an empty file.
            if (dt == null)
            {
                return -1; 
            }
            //写文件
            Encoding enc = Encoding.Default;
            try
            {
                // A failed delete is ignored. FileMode.Create truncates an existing file anyway.
                // It throws if the path cannot be opened, and that happens outside the try that
                // maps errors to -2.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch { }
 
            FileStream FWr = new FileStream(filepathname, FileMode.Create);
            int offset = 0;
            int j1, j2, j3, j4;
            byte[] bytes;
            // One 1024-byte buffer is reused and cleared for each row. A row longer than that
            // throws and is reported as -2, with earlier rows already written.
            byte[] data = new byte[1024];
            String barcode = String.Empty;
            String gdsincode = String.Empty;
            String gdsname = String.Empty;
            String deptcode = String.Empty;
            int icount = 0;
            int MaxGDSNAMElen = 34;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    //每个记录
                    offset = 0;
                    barcode = String.Empty;
                    gdsincode = String.Empty;
                    gdsname = String.Empty;
                    deptcode = String.Empty;
                    Array.Clear(data, 0, data.Length);
                    // The DataRow indexer returns DBNull, not null, for empty cells, and
                    // DBNull.ToString gives an empty string. Such fields are written with length
                    // 0. A missing column throws and leads to -2.
                    if (dr["stripecode"] != null)
                    {
                        barcode = dr["stripecode"].ToString();
                        if (!isLocal)
                        {
                            barcode = barcode.Trim();
                        }
                    }
                    if (dr["gdsincode"] != null)
                    {
                        gdsincode = dr["gdsincode"].ToString();
                        if (!isLocal)
                        {
                            gdsincode = gdsincode.Trim();
                        }
                    }
                    if (dr["deptcode"] != null)
                    {
                        deptcode = dr["deptcode"].ToString();
                        if (!isLocal)
                        {
                            deptcode = deptcode.Trim();    
                        }
                        
                    }
                    if (dr["gdsname"] != null)
                    {
                        gdsname = dr["gdsname"].ToString();
                        if (!isLocal)
                        {
                            gdsname = gdsname.Trim();
                        }
                    }

                  

                    // The four length bytes are first written from character counts, then
                    // overwritten below with byte counts for each non-empty field. Each record is
                    // four lengths followed by the fields, with no separators or terminators.
                    data[offset] = (byte)barcode.Length;
                    j1 = offset;
                    offset++;
                    j2 = offset;
                    data[offset] = (byte)(gdsincode.Length);
                    offset++;
                    data[offset] = (byte)(deptcode.Length);
                    j3 = offset;
                    offset++;
                    data[offset] = (byte)(gdsname.Length);
                    j4 = offset;
                    offset++;


                    //barcode
                    if (barcode.Length > 0)
                    {
                        // For the barcode, both the length byte and the copy count use the
                        // character count. These match the bytes only while each character encodes
                        // to one byte.
                        bytes = enc.GetBytes(barcode);
                        data[j1] = (byte)barcode.Length;
                        for (int index = 0; index < barcode.Length; index++)
                        {
                            data[offset + index] = bytes[index];
                        }
                        offset = offset + barcode.Length;
                    }


                    //gdsincode
                    if (gdsincode.Length > 0)
                    {
                        bytes = enc.GetBytes(gdsincode);
                        data[j2] = (byte)bytes.Length;
                        for (int index = 0; index < bytes.Length; index++)
                        {
                            data[offset + index] = bytes[index];
                        }
                        offset = offset + bytes.Length;
                    }

                    //deptcode
                    if (deptcode.Length > 0)
                    {
                        bytes = enc.GetBytes(deptcode);
                        data[j3] = (byte)bytes.Length;
                        for (int index = 0; index < bytes.Length; index++)
                        {
                            data[offset + index] = bytes[index];
                        }
                        offset = offset + bytes.Length;
                    }

                    //gdsname
                    if (gdsname.Length > 0)
                    {
                        bytes = enc.GetBytes(gdsname);
                        // Names longer than MaxGDSNAMElen bytes are cut to 34, the same cap
                        // get_chkgoodsChar applies.
                        if (bytes.Length > MaxGDSNAMElen)
                        {
                            data[j4] = (byte)MaxGDSNAMElen;
                            for (int index = 0; index < MaxGDSNAMElen; index++)
                            {
                                data[offset + index] = bytes[index];
                            }
                            offset = offset + MaxGDSNAMElen;
                        }
                        else
                        {
                            data[j4] = (byte)bytes.Length;
                            for (int index = 0; index < bytes.Length; index++)
                            {
                                data[offset + index] = bytes[index];
                            }
                            offset = offset + bytes.Length;
                        }



                        
                    }
                    // Example: barcode '6901', code 'A1', department '' and name 'Tea' give the
                    // header 4, 2, 0, 3 and nine field bytes, so 13 bytes are written for that
                    // row.
                    icount++;
                    //写文件
                    FWr.Write(data, 0, offset);
                }
            }
            catch (Exception er)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", er.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                // The finally block flushes and closes the stream on both the success path and the
                // -2 path.
                FWr.Flush();
                FWr.Close();
            }
            return dt.Rows.Count;
        }
    }
}
