/*
 * Exports goods and bill rows into two packed binary formats. getGoodsFileIndex turns goods rows
 * into variable-length records in a data file laid out in 4096-byte blocks, and notes where each
 * record starts. After the data file is closed, it sorts those offsets by goods number and writes
 * a second, block-aligned index file that maps each goods number to every offset where it occurs.
 * get_BillFile groups consecutive rows by bill number and writes, per bill, a header, a table of
 * 12-byte item entries and a packed list of goods numbers. Integers are stored by reversing
 * BitConverter.GetBytes output, which gives most-significant-byte-first order on little-endian
 * machines, and text uses Encoding.Default, so stored lengths are byte counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DBAccess.BRATANIA;
using Boundary.EAI;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Control.UserManage;
namespace Control.STK
{
    /// <summary>
    /// Holds both export routines; the goods rows and the bill SQL come from getGoodsinfoData,
    /// getDBGoodsinfoData and getDatasinfoSQL, which are not declared in this class.
    /// </summary>
    public class ClsFZFileOPControl : ClsDataOPControl
    {
        /// <summary>
        /// One pending index entry: a goods number, its encoded byte length and the absolute offset
        /// of its record in the goods data file.
        /// </summary>
        private class GoodsIndex
        {
            public string strGoodsNum;
            /// <summary>
            /// Absolute byte offset of the record in the data file; it is written into the index as
            /// a 4-byte pointer.
            /// </summary>
            public int nIndex;
            /// <summary>
            /// Byte count of the goods number under Encoding.Default, not its character count; it
            /// is the first sort key.
            /// </summary>
            public int nLen;
            public GoodsIndex(string bm, int len, int index)
            {
                this.strGoodsNum = bm;
                this.nLen = len;
                this.nIndex = index;
            }
        }

        private class InexComparer : IComparer<GoodsIndex>
        {

            #region IComparer<GoodsIndex> 成员

            /// <summary>
            /// Shorter goods numbers come first, and equal lengths fall back to string.CompareTo,
            /// so "99" sorts before "100"; identical goods numbers end up next to each other, which
            /// the index writer needs to merge them into one record.
            /// </summary>
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                {
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                }
                return x.nLen - y.nLen;

            }

            #endregion
        }

        /// <summary>
        /// Returns -1 when no table comes back, -2 after logging a write or parse failure, and
        /// otherwise the number of rows read. isLocal picks the local or database source and, when
        /// false, trims every text field before it is stored.
        /// </summary>
        public int getGoodsFileIndex(bool isLocal, string filepathname, string filePathNameIndex)
        {
            DataTable dtTempGoods = null;
            if (isLocal)
            {
                dtTempGoods = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dtTempGoods = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dtTempGoods == null) return -1;
            // Encoding.Default can encode one character as several bytes, so every length written
            // below is taken from the encoded bytes rather than from string.Length.
            Encoding unicode = Encoding.Default;
            try
            {
                // A failed delete is ignored here; FileMode.Create truncates an existing file, and
                // because that FileStream is opened outside any try, an open failure propagates to
                // the caller instead of returning -2.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch
            {
            }
            FileStream fileGoods = new FileStream(filepathname, FileMode.Create);
            // Fixed at true, so the index list is always collected and the index file is always
            // written after the data file.
            bool isGenIndex = true;
            FileStream fileGoodsIndex = null;
            List<GoodsIndex> dics = null;
            if (isGenIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);
                    }
                }
                catch
                {

                }

                dics = new List<GoodsIndex>();
            }
            GoodsIndex gindex = null;
            int packLen = 0;
            Double finprice = 0d;
            Double foutprice_1 = 0d;
            Double foutprice_2 = 0d;
            Double f = 0d;
            byte[] bytes;
            // Scratch buffer for one record; it is cleared per row so length bytes of empty fields
            // stay 0.
            byte[] buf = new byte[1024];
            string strBarcode = string.Empty;
            string strGoodsno = string.Empty;
            string strName = string.Empty;
            string strGoodsGuige = string.Empty;
            string strBatchCode = string.Empty;
            string strUnit = string.Empty;
            string strProDate = string.Empty;
            string strExpiryDate = string.Empty;
            int currentPackIndex;
            // Bytes already used in the current 4096-byte block, not the size of the whole file.
            int FileLen = 0;//文件大小
            int packcount = 0;//有效商品个数
            // Number of the current 4096-byte block, starting at 0.
            int currentinfilePackIndex = 0;
            // Absolute file offset where the next record will start, including any block padding.
            int currentPackCount = 0;
            // Offset of the first record in the current run of rows sharing one barcode.
            int barcodePackIndex = 0;
            string barcodeCurent = string.Empty;
            string goodsnoCurent = string.Empty;
            int packcountinfile = 0;
            int packcuro=0;
            // Most name bytes kept per record; the index phase later reuses this variable as the
            // position of the count byte.
            int currentLen =36;
            try
            {
                foreach (DataRow dr in dtTempGoods.Rows)
                {
                    packLen = 0;
                    strBarcode = string.Empty;
                    strGoodsno = string.Empty;
                    strName = string.Empty;
                    strGoodsGuige = string.Empty;
                    strBatchCode = string.Empty;
                    strUnit = string.Empty;
                    strProDate = string.Empty;
                    strExpiryDate = string.Empty;
                    Array.Clear(buf, 0, buf.Length);
                    finprice = 0d;
                    foutprice_1 = 0d;
                    foutprice_2 = 0d;
                    f = 0d;
                    if (dr["cbarcode"] != null)
                    {
                        strBarcode = dr["cbarcode"].ToString();
                        if (!isLocal) strBarcode = strBarcode.Trim();
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        strGoodsno = dr["cgoodsID"].ToString();
                        if (!isLocal) strGoodsno = strGoodsno.Trim();
                    }
                    if (dr["cbatch"] != null)
                    {
                        strBatchCode = dr["cbatch"].ToString();
                        if (!isLocal) strBatchCode = strBatchCode.Trim();
                    }
                    if (dr["cgoodsname"] != null)
                    {
                        strName = dr["cgoodsname"].ToString();
                        if (!isLocal) strName = strName.Trim();
                    }
                    if (dr["cspec"] != null)
                    {
                        strGoodsGuige = dr["cspec"].ToString();
                        if (!isLocal) strGoodsGuige = strGoodsGuige.Trim();
                    }
                    if (dr["cunits"] != null)
                    {
                        strUnit = dr["cunits"].ToString();
                        if (!isLocal) strUnit = strUnit.Trim();
                    }
                    if (dr["cProductDate"] != null)
                    {
                        strProDate = dr["cProductDate"].ToString();
                        if (!isLocal) strProDate = strProDate.Trim();
                    }
                    if (dr["cExpireDate"] != null)
                    {
                        strExpiryDate = dr["cExpireDate"].ToString();
                        if (!isLocal) strExpiryDate = strExpiryDate.Trim();
                    }
                    // Amount and prices are stored as whole hundredths, for example 12.34 becomes
                    // 1234. An empty cell leaves the value at 0. The amount is reset per row,
                    // so an empty amount is stored as 0.
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        // Double.Parse uses the current culture and throws on text it cannot read;
                        // that lands in the catch below and ends the export with -2.
                        f = Double.Parse(dr["famount"].ToString());
                        f = f * 100;
                    }
                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        finprice = Double.Parse(dr["finprice"].ToString());
                        finprice = finprice * 100;
                    }
                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        foutprice_1 = Double.Parse(dr["foutprice_1"].ToString());
                        foutprice_1 = foutprice_1 * 100;
                    }
                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
                    {
                        foutprice_2 = Double.Parse(dr["foutprice_2"].ToString());
                        foutprice_2 = foutprice_2 * 100;
                    }
                    if (!barcodeCurent.Equals(strBarcode) || !goodsnoCurent.Equals(strGoodsno))
                    {
                        packcountinfile++;
                    }
                    // A record is produced only when the barcode or goods number differs from the
                    // previously written record, so consecutive duplicate rows are dropped while
                    // non-adjacent duplicates are still written.
                    if (!barcodeCurent.Equals(strBarcode) || !goodsnoCurent.Equals(strGoodsno))
                    {
                        
								// Byte 0 is 128 XOR the goods number length, which for lengths
								// under 128 equals 128 plus the length; bytes 1 to 7 hold the
								// lengths of barcode, name, spec, batch, unit, production date and
								// expiry date, in that order.
								buf[packLen] = 128;
                        int pos0=packLen;
                        buf[packLen]=(byte)((byte)buf[packLen] ^ (byte)strGoodsno.Length);
                        packLen++;
                        // Each length byte starts as a character count and is overwritten below
                        // with the encoded byte count plus one for the terminating zero; an empty
                        // field keeps 0 and contributes no bytes.
                        buf[packLen] = (byte)(strBarcode.Length);
                        int pos1 = packLen;
                        packLen++;
                        buf[packLen] = (byte)(strName.Length);
                        int pos2 = packLen;
                        packLen++;
                        buf[packLen] = (byte)(strGoodsGuige.Length);
                        int pos3 = packLen;
                        packLen++;
                        buf[packLen] = (byte)(strBatchCode.Length);
                        int pos5 = packLen;
                        packLen++;
                        buf[packLen] = (byte)(strUnit.Length);
                        int pos4 = packLen;
                        packLen++;
                        buf[packLen] = (byte)(strProDate.Length);
                        int pos6 = packLen;
                        packLen++;
                        buf[packLen] = (byte)(strExpiryDate.Length);
                        int pos7 = packLen;
                        packLen++;
                        // A new barcode starts a run; the offset of its first record becomes the
                        // pointer stored at bytes 8 to 11 of this and each following record with
                        // the same barcode.
                        if (!barcodeCurent.Equals(strBarcode))
                        {
                            barcodeCurent = strBarcode;
                            barcodePackIndex = currentPackCount;
                        }
                        currentPackIndex = Convert.ToInt32(barcodePackIndex);
                        bytes = BitConverter.GetBytes(currentPackIndex);//条码

                        buf[packLen] = bytes[3];
                        buf[packLen + 1] = bytes[2];
                        buf[packLen + 2] = bytes[1];
                        buf[packLen + 3] = bytes[0];
                        packLen += 4;
                        // Bytes 12 to 15 hold the purchase price, 16 to 19 the first sale price
                        // and 20 to 23 the amount, making the fixed part 24 bytes. Convert.ToInt32
                        // rounds to the nearest integer, with halves going to even, and throws
                        // OverflowException outside the int range, which also ends in -2.
                        currentPackIndex = Convert.ToInt32(finprice);
                        bytes = BitConverter.GetBytes(currentPackIndex);//进价

                        buf[packLen] = bytes[3];
                        buf[packLen + 1] = bytes[2];
                        buf[packLen + 2] = bytes[1];
                        buf[packLen + 3] = bytes[0];
                        packLen += 4;
                        currentPackIndex = Convert.ToInt32(foutprice_1);
                        bytes = BitConverter.GetBytes(currentPackIndex);//售价

                        buf[packLen] = bytes[3];
                        buf[packLen + 1] = bytes[2];
                        buf[packLen + 2] = bytes[1];
                        buf[packLen + 3] = bytes[0];
                        packLen += 4;
                        currentPackIndex = Convert.ToInt32(f);
                        bytes = BitConverter.GetBytes(currentPackIndex);//上限

                        buf[packLen] = bytes[3];
                        buf[packLen + 1] = bytes[2];
                        buf[packLen + 2] = bytes[1];
                        buf[packLen + 3] = bytes[0];

                        packLen += 4;
                        
                        // Strings follow the 24 fixed bytes in the order barcode, goods number,
                        // name, spec, batch, unit, production date, expiry date, each one
                        // zero-terminated.
                        if (strBarcode.Length > 0)
                        {
                            bytes = unicode.GetBytes(strBarcode);
                            buf[pos1] =(byte)(bytes.Length+1);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                        }
                        if (strGoodsno.Length > 0)
                        {
                            bytes = unicode.GetBytes(strGoodsno);
									 // Byte 0 is rebuilt from the encoded length plus one; a
									 // 4-byte goods number gives 128 ^ 5 = 133.
									 buf[pos0] = 128;
									 buf[pos0] =(byte)((byte)buf[pos0] ^ (byte)(bytes.Length + 1));
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                            // The byte length of the goods number is kept for the index entry; 0
                            // means this record gets no index entry.
                            packcuro = bytes.Length;
                        }
                        else
                        {
                            packcuro = 0;
                        }
                        if (strName.Length > 0)
                        {
                            bytes = unicode.GetBytes(strName);
			                        // A name longer than 36 bytes is cut to its first 36 bytes
			                        // with a length byte of 37; the cut can fall inside a
			                        // multi-byte character.
			                        if(bytes.Length > (currentLen))
							{
								buf[pos2] =(byte) ((currentLen)+1);
								for (int ii = 0; ii < (currentLen); ii++) // 限制名称长度,否则标签机受不了
								{
									buf[packLen + ii] = bytes[ii];
								}
								packLen += (currentLen);
							}
							else
							{
								buf[pos2] =(byte)(bytes.Length+1);
								for (int ii = 0; ii < bytes.Length; ii++)
								{
									buf[packLen + ii] = bytes[ii];
								}
								packLen += bytes.Length;
							}
								// 结束符
							buf[packLen] = 0;
							packLen++;

                        }
                        if (strGoodsGuige.Length > 0)
                        {
                            bytes = unicode.GetBytes(strGoodsGuige);
                            buf[pos3] =(byte)(bytes.Length+1);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                        }
                        if (strBatchCode.Length > 0)
                        {
                            bytes = unicode.GetBytes(strBatchCode);
                            buf[pos5] = (byte)(bytes.Length+1);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                        }
                        if (strUnit.Length > 0)
                        {
                            bytes = unicode.GetBytes(strUnit);
                            buf[pos4] = (byte)(bytes.Length+1);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                        }
                        if (strProDate.Length > 0)
                        {
                            bytes = unicode.GetBytes(strProDate);
                            buf[pos6] =(byte)( bytes.Length+1);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                        }
                        if (strExpiryDate.Length > 0)
                        {
                            bytes = unicode.GetBytes(strExpiryDate);
                            buf[pos7] = (byte)(bytes.Length+1);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;
                        }
                        packcount++;
                        goodsnoCurent = strGoodsno;
                        barcodeCurent = strBarcode;
                        // A record that would cross a 4096-byte boundary is moved to the start of
                        // the next block, so no record spans two blocks. For example, with 4000
                        // bytes used and a 120-byte record, 4120 > 4096, so 96 zero bytes are
                        // written and the record starts at offset 4096.
                        if (FileLen + packLen > 4096)
                        {
                            // If this record opened the barcode run, its bytes 8 to 11 still hold
                            // the offset from before padding. They are patched to the new block
                            // start, and later records in the run copy barcodePackIndex and so get
                            // the corrected value.
                            if (barcodePackIndex == currentPackCount)
                            {
                                barcodePackIndex = (currentinfilePackIndex + 1) * 4096;
                                bytes = BitConverter.GetBytes(barcodePackIndex);
                                buf[8] = bytes[3];
                                buf[9] = bytes[2];
                                buf[10] = bytes[1];
                                buf[11] = bytes[0];
                            }
                            for (int ii = 0; ii < 4096 - FileLen; ii++)
                            {
                                fileGoods.WriteByte((byte)0);
                            }
                            fileGoods.Write(buf, 0, packLen);
                            // The new block holds only this record so far.
                            FileLen = packLen;
                            currentinfilePackIndex++;
                            // The block start is recomputed from the block number, so the index
                            // entry points at the record's padded position.
                            currentPackCount = currentinfilePackIndex * 4096;
                            if (isGenIndex)
                            {
                                if (packcuro > 0)
                                {
                                    gindex = new GoodsIndex(strGoodsno, packcuro, currentPackCount);
                                    dics.Add(gindex);
                                }
                            }
                            // Advances past the record just written, ready for the next one.
                            currentPackCount += packLen;
                        }
                        else
                        {
                            if (isGenIndex)
                            {
                                // The index entry takes the offset before it is advanced, which is
                                // where this record starts.
                                if (packcuro > 0)
                                {
                                    gindex = new GoodsIndex(strGoodsno, packcuro, currentPackCount);
                                    dics.Add(gindex);
                                }
                            }
                            fileGoods.Write(buf, 0, packLen);
                            FileLen += packLen;
                            currentPackCount += packLen;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any failure ends the export with -2; finally still closes the data file, and no
                // index file is written.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ee.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }

            finally
            {
                fileGoods.Flush();
                fileGoods.Close();
            }
            if (isGenIndex)
            {
                // The index file uses the same 4096-byte blocking, with one record per distinct
                // goods number. Byte 0 is 192 XOR (byte length + 1) and byte 1 is the pointer
                // count; then come the zero-terminated goods number and one 4-byte data-file
                // offset per occurrence.
                fileGoodsIndex = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
                // Sorting puts duplicate goods numbers side by side, so each one collapses into a
                // single index record.
                dics.Sort(0, dics.Count, new InexComparer());
                string strGoodsnoTemp = string.Empty;
                currentinfilePackIndex = 0;
                FileLen = 0;
                packLen = 0;
                packcount = 0;
                currentLen = 1;
                try
                {
                    // The loop runs one step past the end so that the last pending record is
                    // flushed when i equals dics.Count.
                    for (int i = 0; i <= dics.Count; i++)
                    {
                        if (i < dics.Count)
                        {
                            strGoodsno = dics[i].strGoodsNum;
                        }
                        // The pending record is flushed when the goods number changes; the Length
                        // check stops a flush before any record has been started, because index
                        // entries exist only for non-empty goods numbers.
                        if (i == dics.Count || (!strGoodsno.Equals(strGoodsnoTemp) && strGoodsnoTemp.Length > 0))
                        {
                            if (packLen > 0)
                            {
                                // Same block rule as the data file: pad the block with zeros and
                                // start the record at the next 4096 boundary.
                                if (FileLen + packLen > 4096)
                                {
                                    for (int ii = 0; ii < 4096 - FileLen; ii++)
                                    {
                                        fileGoodsIndex.WriteByte((byte)0);
                                    }
                                    fileGoodsIndex.Write(buf, 0, packLen);
                                    FileLen = packLen;
                                    currentinfilePackIndex++;
                                }
                                else
                                {
                                    fileGoodsIndex.Write(buf, 0, packLen);
                                    FileLen += packLen;
                                }
                            }
                            if (i == dics.Count)
                            {
                                break;
                            }
                        }
                        // A repeat of the same goods number appends one more offset and raises the
                        // count byte; the second occurrence sets it to 2.
                        if (strGoodsno.Equals(strGoodsnoTemp))
                        {
                            buf[currentLen] = (byte)(packcount + 1);
                            currentPackIndex = Convert.ToInt32(dics[i].nIndex);
                            bytes = BitConverter.GetBytes(currentPackIndex);//索引指针
                            buf[packLen] = bytes[3];
                            buf[packLen + 1] = bytes[2];
                            buf[packLen + 2] = bytes[1];
                            buf[packLen + 3] = bytes[0];
                            packLen += 4;
                            packcount++;
                        }
                        else
                        {
                            // A new goods number starts a fresh record in the cleared buffer;
                            // "A123" gives byte 0 = 192 ^ 5 = 197 and a count byte of 1.
                            packLen = 0;
                            packcount = 0;
                            Array.Clear(buf, 0, buf.Length);
                            buf[packLen] = (byte)(192);
                            int ss = packLen;
                            buf[packLen] = (byte)((byte)buf[packLen] ^ (byte)strGoodsno.Length);
                            packLen++;
                            buf[packLen] = (byte)(1);
                            currentLen = packLen;
                            packLen++;

                            bytes = unicode.GetBytes(strGoodsno);
                            buf[ss] = (byte)(192);
                            buf[ss] = (byte)((byte)buf[ss] ^ (byte)(bytes.Length + 1));
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                            buf[packLen] = 0;
                            packLen++;

                            packcuro = bytes.Length;
                            currentPackIndex = Convert.ToInt32(dics[i].nIndex);
                            bytes = BitConverter.GetBytes(currentPackIndex);//索引指针
                            buf[packLen] = bytes[3];
                            buf[packLen + 1] = bytes[2];
                            buf[packLen + 2] = bytes[1];
                            buf[packLen + 3] = bytes[0];
                            packLen += 4;
                            packcount++;
                            strGoodsnoTemp = strGoodsno;
                        }
                    }
                }
                catch (Exception eee)
                {
                    // A failure here returns -2 even though the data file is already complete.
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", eee.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }

                finally
                {
                    fileGoodsIndex.Flush();
                    fileGoodsIndex.Close();
                }
            }
            // The count is of table rows read, including rows dropped as consecutive duplicates.
            return dtTempGoods.Rows.Count;
        }
        /// <summary>
        /// 总账格式
        /// </summary>
        public int get_BillFile(byte ctype,bool isLocal,string filepathname)
        {
            // Returns -1 if the query yields no table, -3 if the old file cannot be deleted, -2 on
            // a write or parse error, and otherwise the row count. Bills are grouped only while
            // consecutive rows share cBillNo, so the query's row order decides the bills.
            DataTable dtTemp = null;
            string sql = getDatasinfoSQL(ClsFileFormatControl.FILEBILLS, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            dtTemp = ClsGlobal.objTempDataConnect.DataQuery(sql);
            if (dtTemp == null) return -1;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch(Exception ee)
            {
                ClsFormInfo.LogError(ee);
                ClsFormInfo.LogInfo(filepathname);
                return -3;
            }
            Encoding unicode = Encoding.Default;


            // Opened outside the try, so an open failure propagates to the caller instead of
            // returning a code.
            FileStream fileStream = new FileStream(filepathname, FileMode.Create);//总账文件指针
            byte[] bytes;
            byte[] buf = new byte[1024];//文件头
            // Holds one bill's item entries at 12 bytes each, so at most 68266 items fit; more
            // throws, which ends in -2.
            byte[] bufItem = new byte[819200];//商品列表
            byte[] bufGoods = new byte[1638400];//货号列表
            int headLen = 0;//文件头长度
            int itemLen = 0;//商品列表长度
            int goodsLen = 0;//货号列表长度
            int packLen = 0;
            int value;
            int itemCount;
            int offset;
            Double famount = 0d;
            string BillNo = string.Empty;
            string strBarcode = string.Empty;
            string goodsno = string.Empty;
            int currentItemCount = 0;
            string strCode = string.Empty;
            DataRow dr = null;
            bool bWrite = false;  // 写入当前单据
            bool bNewBill = false; // 开始新单据
            try
            {
                // The loop runs one step past the last row so the final bill is written at i equal
                // to Rows.Count.
                for (int i = 0; i <= dtTemp.Rows.Count; i++)
                {
                    bWrite = false;
                    bNewBill = false;
                    if (i == dtTemp.Rows.Count)
                    {
                        bWrite = true;
                    }
                    else
                    {
                        dr = dtTemp.Rows[i];
                        BillNo = string.Empty;
                        if (dr["cBillNo"] != null)
                        {
                            BillNo = dr["cBillNo"].ToString();
                        }
                        if (!strCode.Equals(BillNo))
                        {
                            bNewBill = true;
                        }
                        // The previous bill is written only if one was started; strCode is empty
                        // until the first bill header is built.
                        if (!strCode.Equals(BillNo) && strCode.Length > 0)
                        {
                            bWrite = true;
                        }
                    }
                    // Before writing, the item count goes into header bytes 4 to 7. Each item's
                    // goods-number pointer, stored relative to the goods list, is shifted by
                    // header length plus item-table length so it becomes an offset from the start
                    // of this bill's block.
                    if (bWrite)
                    {
                        //商品个数
                        packLen = 4;
                        bytes = BitConverter.GetBytes(currentItemCount);
                        buf[packLen] = bytes[3];
                        buf[packLen + 1] = bytes[2];
                        buf[packLen + 2] = bytes[1];
                        buf[packLen + 3] = bytes[0];
                        itemCount = Convert.ToInt32(itemLen / 12);
                        // For example, a 32-byte header and 3 items (36 bytes) give an offset of
                        // 68, so a goods number at list position 5 is stored as 73.
                        offset = headLen + itemLen;
                        for (int ii = 0; ii < itemCount; ii++)
                        {
                            packLen = ii * 12;
                            value = bufItem[packLen] * 256 * 256 * 256 + bufItem[packLen + 1] * 256 * 256 + bufItem[packLen + 2] * 256 + bufItem[packLen + 3];
                            value += offset;
                            bytes = BitConverter.GetBytes(value);
                            bufItem[packLen] = bytes[3];
                            bufItem[packLen + 1] = bytes[2];
                            bufItem[packLen + 2] = bytes[1];
                            bufItem[packLen + 3] = bytes[0];
                        }
                        // Each bill is written as its header, then its item table, then its goods
                        // list.
                        fileStream.Write(buf, 0, headLen);
                        fileStream.Write(bufItem, 0, itemLen);
                        fileStream.Write(bufGoods, 0, goodsLen);
                        if (i == dtTemp.Rows.Count)
                        {
                            break;
                        }
                    }
                    if (bNewBill)
                    {
                        // Resets all three buffers so no bytes from the previous bill leak into
                        // this one.
                        headLen = 0;
                        itemLen = 0;
                        goodsLen = 0;
                        currentItemCount = 0;
                        Array.Clear(buf, 0, buf.Length);
                        Array.Clear(bufItem, 0, bufItem.Length);
                        Array.Clear(bufGoods, 0, bufGoods.Length);
                        strCode = BillNo;
                        packLen = headLen;
                        // The header starts with the fixed bytes 153, 153, 153, 156, followed by 4
                        // bytes reserved for the item count, which is filled in at write time.
                        buf[packLen] = 153;
                        packLen++;
                        buf[packLen] = 153;
                        packLen++;
                        buf[packLen] = 153;
                        packLen++;
                        buf[packLen] = 156;
                        packLen++;
                        buf[packLen] = 0;
                        packLen++;
                        buf[packLen] = 0;
                        packLen++;
                        buf[packLen] = 0;
                        packLen++;
                        buf[packLen] = 0;
                        packLen++;
                        if (BillNo.Length > 0)
                        {
                            bytes = unicode.GetBytes(BillNo);
                            for (int ii = 0; ii < bytes.Length; ii++)
                            {
                                buf[packLen + ii] = bytes[ii];
                            }
                            packLen += bytes.Length;
                        }
                        // Zero padding is counted from the bill number's character count up to 24,
                        // so a single-byte-encoded number gives a 32-byte header, while multi-byte
                        // or longer numbers make it longer.
                        for (int ii = BillNo.Length; ii < 24; ii++)
                        {
                            buf[packLen] = 0;
                            packLen++;
                        }
                        headLen = packLen;
                    }
                    //***商品列表
                    strBarcode = string.Empty;
                    goodsno = string.Empty;
                    famount = 0d;
                    // Unlike the goods export, these fields are not trimmed.
                    if (dr["cbarcode"] != null)
                    {
                        strBarcode = dr["cbarcode"].ToString();
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        goodsno = dr["cgoodsID"].ToString();
                    }
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        // The amount is kept in hundredths, so 2.5 is stored as 250.
                        famount = double.Parse(dr["famount"].ToString());
                        famount = famount * 100;
                    }
                    // Each item entry is a 4-byte goods-number pointer, the 4-byte amount, one
                    // byte with the goods number's character count and three 255 bytes, filling 12
                    // bytes.
                    packLen = itemLen;
                    value = Convert.ToInt32(goodsLen);
                    bytes = BitConverter.GetBytes(value);//货号位置
                    bufItem[packLen] = bytes[3];
                    bufItem[packLen + 1] = bytes[2];
                    bufItem[packLen + 2] = bytes[1];
                    bufItem[packLen + 3] = bytes[0];
                    packLen += 4;
                    value = Convert.ToInt32(famount);
                    bytes = BitConverter.GetBytes(value);//数量
                    bufItem[packLen] = bytes[3];
                    bufItem[packLen + 1] = bytes[2];
                    bufItem[packLen + 2] = bytes[1];
                    bufItem[packLen + 3] = bytes[0];
                    packLen += 4;
                    // This byte holds the character count, while the goods list holds encoded
                    // bytes, so the two differ for multi-byte goods numbers.
                    bufItem[packLen] = (byte)goodsno.Length;
                    packLen++;
                    bufItem[packLen] = 255;
                    packLen++;
                    bufItem[packLen] = 255;
                    packLen++;
                    bufItem[packLen] = 255;
                    packLen++;
                    itemLen += 12;
                    packLen = goodsLen;
                    // Goods numbers are concatenated with no terminator, so a reader has only the
                    // length byte and pointer to split them.
                    if (goodsno.Length > 0)
                    {
                        bytes = unicode.GetBytes(goodsno);
                        for (int ii = 0; ii < bytes.Length; ii++)
                        {
                            bufGoods[packLen + ii] = bytes[ii];
                        }
                        packLen += bytes.Length;
                    }
                    goodsLen = packLen;
                    currentItemCount++;
                }
            }
            catch (Exception ex)
            {
                // On error -2 is returned; finally closes the file, and bills already written stay
                // in it.
                ClsFormInfo.LogError(ex);
                return -2;
            }
            finally
            {
                fileStream.Flush();
                fileStream.Close();
            }
            // The count is of query rows, not of bills written.
            return dtTemp.Rows.Count;
        }
	}
}
