/*
 * Builds a binary data file and a sorted index file from an asset or goods table, and decodes
 * upload packets. getGoodsFileIndex picks one of two queries by ClsGlobal.defaultCustomer, packs
 * each row into a length-prefixed, zero-terminated record, and writes the records into blocks of
 * DATA_BLOCK_SAVELENGTH bytes while noting each record's file offset. Once the data file is
 * closed, those offsets are sorted by goods ID and written, grouped per ID, into the index file in
 * the same block layout. AnalyseData is separate: it turns one packet into barcode, IDs, quantity,
 * serial and time, and fills the first bytes of a reply buffer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Boundary.EAI;
using DBAccess.BRATANIA;

namespace Control.STK
{
  /// <summary>
  /// Declares no fields of its own; both instance methods work only through parameters, locals,
  /// ClsGlobal and the DATA_BLOCK_SAVELENGTH block size.
  /// </summary>
  public class ClsASSETRealTimeControl : ClsCOMMonitorControl
  {
    /// <summary>
    /// One index entry: the goods ID, its encoded byte length and the file offset of the data
    /// record that holds it.
    /// </summary>
    private class GoodsIndex
    {
      public string strGoodsNum;
      /// <summary>
      /// Absolute byte offset of the record in the data file, later written as four bytes into the
      /// index file.
      /// </summary>
      public int nIndex;
      /// <summary>
      /// Byte count of the goods ID under Encoding.Default, not its character count; the comparer
      /// sorts on it first.
      /// </summary>
      public int nLen;
      public GoodsIndex(string bm, int len, int index)
      {
        strGoodsNum = bm;
        nLen = len;
        nIndex = index;
      }
    }

    /// <summary>
    /// Orders entries by goods ID byte length, then by string comparison, so shorter IDs come
    /// first, matching the len(...) ordering used in the SQL queries.
    /// </summary>
    private class InexComparer : IComparer<GoodsIndex>
    {
      public int Compare( GoodsIndex x, GoodsIndex y )
      {
        // Equal lengths fall back to the ID text, which places equal IDs next to each other so the
        // index writer can group them.
        if ( x.nLen == y.nLen )
        {
          return x.strGoodsNum.CompareTo( y.strGoodsNum );
        }
        else
        {
          // Subtraction is enough here because both lengths are small non-negative byte counts.
          return x.nLen - y.nLen;
        }
      }
    }

    /// <summary>
    /// Returns the first table of the asset query, or null when the query gives no DataSet or an
    /// empty one.
    /// </summary>
    public static DataTable get_GoodsDatas()
    {
      // Aliases asset columns to the goods column names the writer reads, computes usedYesr as
      // whole years since useDate, looks up department and type names, turns the one-letter flag
      // into display text, and sorts by length then value of assetNum and serial so equal pairs
      // come out adjacent.
      string SQL = "SELECT a.cardNum, a.assetNum as barcode, a.serial as goodsID, a.name as cgoodsname, a.unit as cunits, a.model as cspec,\r\n    a.initValue, a.residualValue,a.useYear, a.useMan, a.useDate, a.rejectDate, a.deptNum, a.address,datediff(year, useDate,getdate()) usedYesr,\r\n   (select TypeName from  basecode_type t where deptNum = t.TypeNum and TypeFlag = 'dept') as deptName,\r\n   (select atName from  base_asset_type t where a.typeNum = t.atNum  ) as TypeName, a.typeNum, a.clientName, a.flag, \r\n    CASE a.flag WHEN 'I' THEN '使用中' WHEN 'C' THEN '借出中' WHEN 'S' THEN '维修中' WHEN 'O' THEN '已清理' END AS flagName, a.auditState\r\nFROM  Asset   a               \r\norder by  len(assetNum),assetNum,len(serial),serial";
      DataSet dstemp = ClsGlobal.objDataConnect.DataQuery( SQL );
      if ( ( null != dstemp ) && ( dstemp.Tables.Count > 0 ) )
      {
        return dstemp.Tables[0];
      }
      return null;
    }

    /// <summary>
    /// Goods variant: reads the Goods table through the temporary connection and aliases its
    /// columns to the same names as the asset query, so the writer loop can read either result.
    /// </summary>
    public static DataTable get_LocalGoodsDatas()
    {
      string SQL = "SELECT 0 as cardNum, cbarcode as barcode, cgoodsID as goodsID, cgoodsname, cunits, cspec,famount,";
      SQL += "  foutprice_1 as initValue, foutprice_2 as residualValue,cExpireDate as useYear, cProductDate as useDate,cExpireDate as rejectDate,cstock as deptName,corigin as address,finprice as  usedYesr,  ";
      SQL += " '' as TypeName, cvender as clientName,cID as flag,  cBatch AS flagName ";
      SQL += " FROM  Goods   a               ";
      SQL += "order by  len(cbarcode),cbarcode,len(cgoodsID),cgoodsID";
      return ClsGlobal.objTempDataConnect.DataQuery( SQL );
    }

    /// <summary>
    /// Returns -1 when no data table is obtained, -3 when the old data file cannot be deleted or
    /// the directory cannot be created, -2 when writing either file throws, and otherwise the
    /// number of table rows, which can exceed the number of records written.
    /// </summary>
    public int getGoodsFileIndex( string path, string filepathname, string filePathNameIndex )
    {
      bool bSortBarcode = false;

      DataTable dtGoods = null;
      // The asset customer reads the Asset table; any other customer reads the local Goods table.
      if ( ClsGlobal.defaultCustomer.Equals( ClsGlobal.defaultCustomerASSET ) )
      {
        dtGoods = get_GoodsDatas();
      }
      else
      {
        dtGoods = get_LocalGoodsDatas();
      }

      if ( dtGoods == null )
      {
        return -1;
      }

      try //创建文件目录或删除原来的文件
      {
        // Only one branch runs: an existing file is deleted, otherwise the directory is created
        // when missing; a failed delete lands in the outer catch and also yields -3.
        if ( File.Exists( filepathname ) )
        { File.Delete( filepathname ); }
        else
        {
          if ( !Directory.Exists( path ) ) //创建目录
          {
            try
            {
              Directory.CreateDirectory( path );
            }
            catch ( Exception ex )
            {
              ClsFormInfo.LogError( ex );
              ClsFormInfo.LogInfo( path );
              return -3;
            }
          }
        }
      }
      catch
      {
        return -3;
      } //创建文件目录或删除原来的文件

      // Encoding.Default is used for every field, so byte lengths may differ from character
      // lengths for non-ASCII text; the headers store byte lengths for non-empty fields.
      System.Text.Encoding ec = System.Text.Encoding.Default;
      FileStream fs = new FileStream( filepathname, FileMode.Create );
      // Always true, so the index file is always rebuilt; a failed delete of the old index is
      // ignored because FileMode.Create later overwrites it.
      bool bSaveIndex = true;
      List<GoodsIndex> goodsIndexList = null;
      if ( bSaveIndex )
      {
        try
        {
          if ( File.Exists( filePathNameIndex ) )
          { File.Delete( filePathNameIndex ); }
        }
        catch
        {
        }
        goodsIndexList = new List<GoodsIndex>( );
      }

      // Bytes already used in the current block; it decides when the next record has to move to a
      // new block.
      int nBytes = 0; //转换为字节数

      int nCount = dtGoods.Rows.Count;

      // Holds one record at a time; a record longer than 1024 bytes throws inside the loop, which
      // is caught and turns into -2.
      byte[] ASCIICode = new byte[1024]; //单项数据不会超过此数量
      byte[] ArrByte;
      string cbarcode = String.Empty;
      string cgoodsID = String.Empty;
      string cgoodsname = String.Empty;
      string cspec = String.Empty;
      string cunits = String.Empty;
      string cproductDate = String.Empty;
      string remark = String.Empty;
      string departname = String.Empty;
      string clientname = String.Empty;
      string flagName = String.Empty;
      string initValue;
      string useYear;
      string usedYesr;

      int len = 0;

      int nbarcodePack = 0;
      int nblockLen = 0;
      int nblockCur = 0;
      int bufLen = 0;

      // These positions are overwritten per record; goodsNameLen caps the encoded goods name at 36
      // bytes.
      int goodsNamepPos = 128;
      int goodsNameLen = 36;

      int seqPos = 0;
      int seqLen = 0;
      int sortPos = 0;
      int goodsLabelNumPos = 0;
      int remarkPos = 0;
      int specPos = 0;

      int nLabelLen = 0;
      int BarcodeCount = 0;
      int nBlockIndex = 0;
      int nDataOffset = 0;
      int nGoodsCount = 0;
      string LstIndex = String.Empty;
      string LstGoodsNum = String.Empty;

      try
      {
        // Rows arrive sorted, so a repeated barcode and goods ID pair is always on the row right
        // before, and only the first of such a run is written.
        foreach ( DataRow dr in dtGoods.Rows )
        {
          bufLen = 0; //缓冲区长度归0
          cbarcode = String.Empty;
          cgoodsID = String.Empty;
          cgoodsname = String.Empty;
          cspec = String.Empty;
          cunits = String.Empty;
          cproductDate = String.Empty;
          remark = String.Empty;
          departname = String.Empty;
          clientname = String.Empty;
          useYear = String.Empty;
          initValue = String.Empty;
          usedYesr = String.Empty;
          flagName = String.Empty;

          Array.Clear( ASCIICode, 0, ASCIICode.Length );

          // A DBNull column turns into an empty string through ToString, so empty database values
          // produce empty fields.
          if ( dr["barcode"] != null )
          {
            cbarcode = dr["barcode"].ToString( );
            if ( !bSortBarcode )
            { cbarcode = cbarcode.Trim( ); }
          }

          if ( dr["goodsID"] != null )
          {
            cgoodsID = dr["goodsID"].ToString( );
            if ( !bSortBarcode )
            { cgoodsID = cgoodsID.Trim( ); }
          }

          if ( dr["cgoodsname"] != null )
          {
            cgoodsname = dr["cgoodsname"].ToString( );
            if ( !bSortBarcode )
            { cgoodsname = cgoodsname.Trim( ); }
          }

          if ( dr["cspec"] != null )
          {
            cspec = dr["cspec"].ToString( );
            if ( !bSortBarcode )
            { cspec = cspec.Trim( ); }
          }
          if ( dr["cunits"] != null )
          {
            cunits = dr["cunits"].ToString( );
            if ( !bSortBarcode )
            { cunits = cunits.Trim( ); }
          }
          // Keeps only the first 10 characters of the date text, which drops any time part of a
          // standard date-time string.
          if ( dr["useDate"] != null )
          {
            cproductDate = dr["useDate"].ToString( );
            if ( cproductDate.Length > 10 )
            {
              cproductDate = cproductDate.Substring( 0, 10 );
            }
          }
          if ( dr["address"] != null )
          {
            remark = dr["address"].ToString( );
            remark = remark.Trim( );
          }
          if ( dr["deptName"] != null )
          {
            departname = dr["deptName"].ToString( );
            departname = departname.Trim( );
          }
          if ( dr["clientName"] != null )
          {
            clientname = dr["clientName"].ToString( );
            clientname = clientname.Trim( );
          }
          if ( dr["flagName"] != null )
          {
            flagName = dr["flagName"].ToString( );
            flagName = flagName.Trim( );
          }

          if ( dr["initValue"] != null && dr["initValue"].ToString( ).Length > 0 )
          {
            initValue = dr["initValue"].ToString( );
          }

          if ( dr["residualValue"] != null && dr["residualValue"].ToString( ).Length > 0 )
          {
            string salePrice = dr["residualValue"].ToString( );
          }

          if ( dr["useYear"] != null && dr["useYear"].ToString( ).Length > 0 )
          {

            useYear = dr["useYear"].ToString( );

          }
          if ( dr["usedYesr"] != null && dr["usedYesr"].ToString( ).Length > 0 )
          {

            usedYesr = dr["usedYesr"].ToString( );

          }

          // A new record is written only when the barcode or the goods ID differs from the
          // previous written record.
          if ( !cbarcode.Equals( LstIndex ) || !cgoodsID.Equals( LstGoodsNum ) )
          {
            nGoodsCount++;
          }

          if ( !cbarcode.Equals( LstIndex ) || !cgoodsID.Equals( LstGoodsNum ) )
          {

            // Header of 16 bytes, one per field, in the same order as the bodies that follow; each
            // is first filled from the character length and later replaced, for non-empty fields,
            // by encoded byte length plus one for the 0x00 terminator; empty optional fields keep
            // 0 and get no body.
            ASCIICode[bufLen] = (byte)0x80;
            seqPos = bufLen;

            // Byte 0 carries the 0x80 record marker XORed with the ID length, so the length must
            // stay below 0x80 for the marker bit to stay apart; for a 5-byte ID it becomes 0x80 ^
            // 6 = 0x86.
            ASCIICode[bufLen] ^= (byte)cgoodsID.Length;
            bufLen++;

            ASCIICode[bufLen] = (byte)cbarcode.Length;
            sortPos = bufLen;
            bufLen++;

            ASCIICode[bufLen] = (byte)cgoodsname.Length;
            goodsNamepPos = bufLen;
            bufLen++;

            ASCIICode[bufLen] = (byte)departname.Length;
            seqLen = bufLen;
            bufLen++;
            ASCIICode[bufLen] = (byte)remark.Length;
            remarkPos = bufLen;
            bufLen++;
            // initValue and usedYesr keep their character length plus one here and are not
            // rewritten, while their body is written even when empty, giving header 1 and a lone
            // terminator.
            ASCIICode[bufLen] = (byte)(initValue.Length + 1);
            bufLen++;
            ASCIICode[bufLen] = (byte)(cproductDate.Length + 1);
            goodsLabelNumPos = bufLen;
            bufLen++;
            ASCIICode[bufLen] = (byte)cspec.Length;
            specPos = bufLen;
            bufLen++;
            // Fixed length 2 for the constant "1" plus its terminator written further down.
            ASCIICode[bufLen] = (byte)2;
            bufLen++;
            ASCIICode[bufLen] = (byte)clientname.Length;
            nblockLen = bufLen;
            bufLen++;
            ASCIICode[bufLen] = (byte)cunits.Length;
            nblockCur = bufLen;
            bufLen++;
            ASCIICode[bufLen] = (byte)flagName.Length;
            nbarcodePack = bufLen;
            bufLen++;

            ASCIICode[bufLen] = (byte)(usedYesr.Length + 1);
            bufLen++;

            ASCIICode[bufLen] = (byte)(useYear.Length + 1);
            len = bufLen;
            bufLen++;

            // The last two header bytes stay zero and have no body.
            ASCIICode[bufLen] = (byte)(0);
            bufLen++;

            ASCIICode[bufLen] = (byte)(0);
            bufLen++;
            if ( !cbarcode.Equals( LstIndex ) )
            {
              LstIndex = cbarcode;
            }

            // nLabelLen stays 0 for an empty goods ID, which keeps that record out of the index.
            if ( cgoodsID.Length > 0 )
            {
              ArrByte = ec.GetBytes( cgoodsID );
              ASCIICode[seqPos] = (byte)0x80;
              ASCIICode[seqPos] ^= (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
              nLabelLen = ArrByte.Length;
            }
            else
            {
              nLabelLen = 0;
            }

            if ( cbarcode.Length > 0 )
            {
              ArrByte = ec.GetBytes( cbarcode );
              ASCIICode[sortPos] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }
            if ( cgoodsname.Length > 0 )
            {
              ArrByte = ec.GetBytes( cgoodsname );
              // A name longer than 36 bytes is cut to exactly 36 bytes, header 37, before its
              // terminator.
              if ( ArrByte.Length > goodsNameLen )
              {
                ASCIICode[goodsNamepPos] = (byte)( goodsNameLen + 1 );
                for ( int i = 0; i < goodsNameLen; i++ )
                {
                  ASCIICode[bufLen + i] = ArrByte[i];
                }
                bufLen += goodsNameLen;
              }
              else
              {
                ASCIICode[goodsNamepPos] = (byte)( ArrByte.Length + 1 );
                for ( int i = 0; i < ArrByte.Length; i++ )
                {
                  ASCIICode[bufLen + i] = ArrByte[i];
                }
                bufLen += ArrByte.Length;
              }
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }
            if ( departname.Length > 0 )
            {
              ArrByte = ec.GetBytes( departname );
              ASCIICode[seqLen] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = (Byte)ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }
            if ( remark.Length > 0 )
            {
              ArrByte = ec.GetBytes( remark );
              ASCIICode[remarkPos] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = (Byte)ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }
            // initValue, the date, "1", usedYesr and useYear bodies are written even when empty,
            // so the reader can rely on their terminators.
            ArrByte = ec.GetBytes( initValue );
            for ( int i = 0; i < ArrByte.Length; i++ )
            {
              ASCIICode[bufLen + i] = ArrByte[i];
            }
            bufLen = bufLen + ArrByte.Length;

            ASCIICode[bufLen] = (byte)0x00;
            bufLen++;
            ArrByte = ec.GetBytes( cproductDate );
            ASCIICode[goodsLabelNumPos] = (byte)( ArrByte.Length + 1 );
            for ( int i = 0; i < ArrByte.Length; i++ )
            {
              ASCIICode[bufLen + i] = (Byte)ArrByte[i];
            }
            bufLen = bufLen + ArrByte.Length;
            ASCIICode[bufLen] = (byte)0x00;
            bufLen++;


            if ( cspec.Length > 0 )
            {
              ArrByte = ec.GetBytes( cspec );
              ASCIICode[specPos] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = (Byte)ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }


            // Constant body matching the fixed header value 2.
            ArrByte = ec.GetBytes( "1" );
            for ( int i = 0; i < ArrByte.Length; i++ )
            {
              ASCIICode[bufLen + i] = (Byte)ArrByte[i];
            }
            bufLen = bufLen + ArrByte.Length;
            ASCIICode[bufLen] = (byte)0x00;
            bufLen++;




            if ( clientname.Length > 0 )
            {
              ArrByte = ec.GetBytes( clientname );
              ASCIICode[nblockLen] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = (Byte)ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }

            if ( cunits.Length > 0 )
            {
              ArrByte = ec.GetBytes( cunits );
              ASCIICode[nblockCur] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = (Byte)ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }

            if ( flagName.Length > 0 )
            {
              ArrByte = ec.GetBytes( flagName );
              ASCIICode[nbarcodePack] = (byte)( ArrByte.Length + 1 );
              for ( int i = 0; i < ArrByte.Length; i++ )
              {
                ASCIICode[bufLen + i] = (Byte)ArrByte[i];
              }
              bufLen = bufLen + ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;
            }

            ArrByte = ec.GetBytes( usedYesr );
            for ( int i = 0; i < ArrByte.Length; i++ )
            {
              ASCIICode[bufLen + i] = (Byte)ArrByte[i];
            }
            bufLen = bufLen + ArrByte.Length;
            ASCIICode[bufLen] = (byte)0x00;
            bufLen++;
            ArrByte = ec.GetBytes( useYear );
            ASCIICode[len] = (byte)( ArrByte.Length + 1 );
            for ( int i = 0; i < ArrByte.Length; i++ )
            {
              ASCIICode[bufLen + i] = (Byte)ArrByte[i];
            }
            bufLen = bufLen + ArrByte.Length;
            ASCIICode[bufLen] = (byte)0x00;
            bufLen++;

            // Marks this pair as written so the following duplicate rows are skipped.
            BarcodeCount++;
            LstGoodsNum = cgoodsID;
            LstIndex = cbarcode;

            try
            {
              // A record that does not fit in the rest of the current block is moved to the start
              // of the next block, after padding the rest of the current block with zeros; with 10
              // bytes left and a 40-byte record, 10 zeros are written first.
              if ( nBytes + bufLen > DATA_BLOCK_SAVELENGTH )
              {
                for ( int i = 0; i < ( DATA_BLOCK_SAVELENGTH - nBytes ); i++ ) //最后一块填尾部
                {
                  fs.WriteByte( 0x00 );
                }
                fs.Write( ASCIICode, 0, bufLen );
                nBytes = bufLen;
                nBlockIndex++;
                // The record now starts exactly at the block boundary, so its offset is block
                // index times block size.
                nDataOffset = ( nBlockIndex * DATA_BLOCK_SAVELENGTH );

                if ( bSaveIndex && nLabelLen > 0 )
                {
                  GoodsIndex goodsIndex = new GoodsIndex(cgoodsID, nLabelLen, nDataOffset);
                  goodsIndexList.Add( goodsIndex );
                }

                // Advances the offset past this record so the next record in this block gets the
                // right start.
                nDataOffset += bufLen;

              }
              else
              {
                // The offset is recorded before it is advanced, so it points at the first byte of
                // this record.
                if ( bSaveIndex && nLabelLen > 0 )
                {
                  GoodsIndex goodsIndex = new GoodsIndex(cgoodsID, nLabelLen, nDataOffset);
                  goodsIndexList.Add( goodsIndex );
                }

                fs.Write( ASCIICode, 0, bufLen );
                nBytes += bufLen;
                nDataOffset += bufLen;
              }
            }
            catch ( Exception ex )
            {
              ClsGlobal.objErrorControl.WriteErrorLog( "EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName );
              return -2;
            }

          }

        }
      }
      catch ( Exception ex )
      {
        ClsGlobal.objErrorControl.WriteErrorLog( "EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName );

        return -2;
      }
      finally
      {
        // The finally block flushes and closes the data file even when the method returns -2 from
        // inside the loop.
        fs.Flush( );
        fs.Close( );
      }

      if ( bSaveIndex )
      {
        FileStream fsIndex = new FileStream(filePathNameIndex, FileMode.Create, System.IO.FileAccess.ReadWrite);
        // Sorting brings entries with the same goods ID together, which the grouping loop below
        // depends on.
        goodsIndexList.Sort( 0, goodsIndexList.Count, new InexComparer( ) );

        String strGoodsLast = String.Empty;
        nBlockIndex = 0;
        nBytes = 0;
        bufLen = 0;
        nGoodsCount = 0;
        // Position of the offset-count byte in an index group; the next group resets it.
        seqPos = 1;

        try
        {
          // Runs one step past the end so the last group is written in the same way as the others.
          for ( int i = 0; i <= goodsIndexList.Count; i++ )
          {
            if ( i < goodsIndexList.Count )
            {
              cgoodsID = goodsIndexList[i].strGoodsNum;
            }

            // A group is written when the ID changes or the list ends; on the first entry
            // strGoodsLast is empty, so nothing is written yet.
            if ( i == goodsIndexList.Count || ( !cgoodsID.Equals( strGoodsLast ) && strGoodsLast.Length > 0 ) )
            {
              if ( bufLen > 0 )
              {
                // Groups follow the same block rule as data records: a group that does not fit in
                // the current block is zero-padded past and starts the next block.
                if ( nBytes + bufLen > DATA_BLOCK_SAVELENGTH )
                {
                  for ( int j = 0; j < ( DATA_BLOCK_SAVELENGTH - nBytes ); j++ ) //最后一块填尾部
                  {
                    fsIndex.WriteByte( 0x00 );
                  }
                  fsIndex.Write( ASCIICode, 0, bufLen );
                  nBytes = bufLen;
                  nBlockIndex++;
                }
                else // 加到前一条货品条码数据之后
                {
                  fsIndex.Write( ASCIICode, 0, bufLen );
                  nBytes += bufLen;
                }
              }

              if ( i == goodsIndexList.Count )
              {
                break;
              }
            }

            // A repeated ID only appends its offset and raises the count byte; with three equal
            // IDs the count goes 1, 2, 3.
            if ( cgoodsID.Equals( strGoodsLast ) ) // 货品编码相同的存储
            {
              ASCIICode[seqPos] = (byte)( nGoodsCount + 1 );

              nDataOffset = Convert.ToInt32( goodsIndexList[i].nIndex );
              ArrByte = BitConverter.GetBytes( nDataOffset );

              // Reverses the BitConverter byte order, so on a little-endian machine the offset is
              // stored most significant byte first; 0x00001234 becomes 00 00 12 34.
              ASCIICode[bufLen] = ArrByte[3];
              ASCIICode[bufLen + 1] = ArrByte[2];
              ASCIICode[bufLen + 2] = ArrByte[1];
              ASCIICode[bufLen + 3] = ArrByte[0];
              bufLen += 4;
              // The count is one byte and the buffer is 1024 bytes, which limits how many offsets
              // one group can hold.
              nGoodsCount++;
            }
            else
            {
              // A new ID starts a fresh group: marker byte, count byte, zero-terminated ID, then
              // offsets.
              bufLen = 0; //缓冲区长度归0
              nGoodsCount = 0;

              Array.Clear( ASCIICode, 0, ASCIICode.Length );

              // Byte 0 holds 0xC0 XORed with the ID byte length plus one, which tells index groups
              // apart from data records, whose marker is 0x80.
              ASCIICode[bufLen] = (byte)0xC0;
              goodsNamepPos = bufLen;
              ASCIICode[bufLen] ^= (byte)cgoodsID.Length;
              bufLen++;

              ASCIICode[bufLen] = (byte)1;
              seqPos = bufLen;
              bufLen++;


              ArrByte = ec.GetBytes( cgoodsID );
              ASCIICode[goodsNamepPos] = (byte)0xC0;
              ASCIICode[goodsNamepPos] ^= (byte)( ArrByte.Length + 1 );
              for ( int k = 0; k < ArrByte.Length; k++ )
              {
                ASCIICode[bufLen + k] = ArrByte[k];
              }
              bufLen += ArrByte.Length;
              ASCIICode[bufLen] = (byte)0x00;
              bufLen++;

              nLabelLen = ArrByte.Length;


              nDataOffset = Convert.ToInt32( goodsIndexList[i].nIndex );
              ArrByte = BitConverter.GetBytes( nDataOffset );

              ASCIICode[bufLen] = ArrByte[3];
              ASCIICode[bufLen + 1] = ArrByte[2];
              ASCIICode[bufLen + 2] = ArrByte[1];
              ASCIICode[bufLen + 3] = ArrByte[0];
              bufLen += 4;
              nGoodsCount++;


              strGoodsLast = cgoodsID;
            }
          }
        }
        catch ( Exception ex )
        {
          ClsGlobal.objErrorControl.WriteErrorLog( "EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName );

          return -2;
        }
        finally
        {
          fsIndex.Flush( );
          fsIndex.Close( );
        }
      }

      // Counts table rows, not distinct records or index entries.
      return nCount;
    }

    /// <summary>
    /// Parses one packet into the ref outputs and returns true, or logs and returns false when any
    /// step throws, such as reading past the end of a short array; outputs set before the failure
    /// keep their new values.
    /// </summary>
    public bool AnalyseData( Byte[] data, int nBytesCount, bool isUSBUPLoad, Byte[] SendData,
      ref string barcode, ref string selfID, ref string BillNo, ref Double qty, ref int nType, ref int nChannel, ref UInt32 nSerial, ref string cOPTime )
    {
      int DataLen;
      int nbarcodeLen, nselfIDLen, nbillNoLen;
      Double tmpDouble;
      Byte StuTmp, ucType;
      int nPos;
      Byte tmpByte6;
      string cOPTimeTemp;
      int nChannelTemp;
      System.Text.Encoding ec;

      try
      {
        DataLen = 1;
        if ( isUSBUPLoad )
        {
          DataLen = 1; //已经处理Usb的问题
        }
        else
        {
          DataLen = 0;
        }

        // USB packets carry the channel one byte later: data[3] instead of data[2].
        nChannelTemp = ( data[2 + DataLen] );


        if ( isUSBUPLoad )
        {
          DataLen = -2;
        }
        else
        {
          DataLen = 0;
        }

        int nByte1 = data[3 + DataLen];

        nbarcodeLen = 0;
        nselfIDLen = 0;
        nbillNoLen = 0;
        if ( isUSBUPLoad )
        {
          DataLen = -1;
        }
        else
        {
          DataLen = 0;
        }

        nSerial = 0;

        // Field start is data[4] for USB and data[5] otherwise; type, three lengths, serial, time
        // and quantity follow in that order.
        nPos = 5 + DataLen;
        ucType = data[nPos];
        // Shifting left then right inside a byte drops the high nibble: 0x3A becomes 0xA0 and then
        // 0x0A.
        StuTmp = ucType;
        StuTmp <<= 4;
        StuTmp >>= 4;
        nPos++;
        // Each length keeps only its low 6 bits, so 0xC5 gives 5 and every string is at most 63
        // bytes.
        tmpByte6 = data[nPos];
        tmpByte6 <<= 2;
        tmpByte6 >>= 2;
        nbillNoLen = (int)tmpByte6;
        nPos++;
        tmpByte6 = data[nPos];
        tmpByte6 <<= 2;
        tmpByte6 >>= 2;
        nselfIDLen = (int)tmpByte6;
        nPos++;
        tmpByte6 = data[nPos];
        tmpByte6 <<= 2;
        tmpByte6 >>= 2;
        nbarcodeLen = (int)tmpByte6;
        nPos++;

        // Only the first four reply bytes are set here: 0xFD, 0xFA, the channel and 1.
        SendData[0] = 0xfd;
        SendData[1] = 0xfa;
        SendData[2] = (Byte)nChannelTemp;
        SendData[3] = (Byte)(1);

        // Two bytes, high byte first: 0x01 0x02 gives 258.
        nSerial = ( data[nPos] * 256u + data[nPos + 1] );
        nPos += 2;

        // The six time bytes are BCD, so hex formatting prints their digits as decimal text: 0x12
        // becomes "12", and the year gets the "20" prefix.
        cOPTimeTemp = ( "20" + data[nPos].ToString( "X2" ) + "-" + data[nPos + 1].ToString( "X2" ) + "-" + data[nPos + 2].ToString( "X2" ) + " " +
          data[nPos + 3].ToString( "X2" ) + ":" + data[nPos + 4].ToString( "X2" ) + ":" + data[nPos + 5].ToString( "X2" ) );
        nPos += 6;

        // Four bytes, high byte first, in hundredths: 00 00 04 D2 is 1234, giving a quantity of
        // 12.34.
        tmpDouble = ( ( data[nPos] * 256 * 256 * 256 + data[nPos + 1] * 256 * 256 + data[nPos + 2] * 256 + data[nPos + 3] ) );
        tmpDouble = ( tmpDouble / 100 );
        nPos += 4;

        ec = System.Text.Encoding.Default;

        // Strings follow in the order bill number, self ID, barcode, each trimmed; a zero length
        // gives an empty string and does not move nPos.
        if ( nbillNoLen > 0 )
        {
          BillNo = ec.GetString( data, nPos, nbillNoLen );
          BillNo = BillNo.Trim( );
          nPos += nbillNoLen;
        }
        else
          BillNo = string.Empty;
        if ( nselfIDLen > 0 )
        {
          selfID = ec.GetString( data, nPos, nselfIDLen );
          selfID = selfID.Trim( );
          nPos += nselfIDLen;
        }
        else
          selfID = string.Empty;
        if ( nbarcodeLen > 0 )
        {
          barcode = ec.GetString( data, nPos, nbarcodeLen );
          barcode = barcode.Trim( );
          nPos += nbarcodeLen;
        }
        else
          barcode = string.Empty;

        // nType, qty, nChannel and cOPTime are only assigned after every read has succeeded.
        nType = StuTmp;
        qty = tmpDouble;

        nChannel = nChannelTemp;
        cOPTime = cOPTimeTemp;
      }
      catch ( Exception ex )
      {
        ClsFormInfo.LogError( ex );
        return false;
      }

      return true;
    }
  }
}
