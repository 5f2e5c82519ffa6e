/*
 * Walks the B+ tree of an EDB database to find leaf pages. It either collects every leaf under a
 * root, or descends to the single leaf whose key range covers a search key. Each method loads a
 * page through m_appVariables.m_objHelper, reads the four-byte tags stored at falling offsets from
 * the end of the page body, and decodes them with EdbTable.ScanPageTag. Each valid tag becomes a
 * BranchRecord, and its child page number drives the recursion. TraverseBTree gathers leaves with
 * ReadBranchPageAdvance and then widens the list by following sibling links in TraverseLinkList.
 * Recursive walks share a HashSet of visited page numbers and stop early once
 * m_appVariables.isStopEventRaised is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Oyster.Math;

using log4net;
using PrinoVex.Recovery.Edb;
using TORTEZA.MailExaminerCommon;



namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Contains methods to access B+ tree and perform operations on it
    /// </summary>
    class B_PlusTree
    {
        #region Class Global Variables.

        #region private
        // Instance of APP_Variables.
        EdbEngine.ApplicationVariables m_appVariables;
        #endregion

        #region Public
        /// <summary>  
        /// Gets Path of EDB file.
        /// </summary>
        /// <remarks>
        /// Use This Functionality to get path of currently opened EDB file.
        /// </remarks>
        public string m_strEdbPath;

        /// <value>
        /// Gets or Sets boolean value that indicates whether leaf page is found.
        /// </value>
        public bool boolLeafFound = false;

        /// <summary>
        /// Log file.
        /// </summary>
        internal static ILog m_objLogFile = LogManager.GetLogger("");
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the B_PlusTree class.
        /// </summary>
        /// <param name="p_appVariables">ApplicationVariables class instance</param>
        /// <remarks>
        /// Instance of ApplicationVariables should be passed so that all operations could be performed
        /// from within same class.
        /// </remarks>
        internal B_PlusTree(EdbEngine.ApplicationVariables p_appVariables)
        {
            // The shared application variables supply the page loader, the page and body sizes,
            // and the stop flag that every method here reads.
            this.m_appVariables = p_appVariables;
            this.boolLeafFound = false;
        }
        #endregion

        #region Functions

          #region ReadPage

        /// <summary>
        /// traverses b+ tree using root id and recurssive functions.
        /// </summary>
        /// <param name="p_intRootId">root id</param>
        internal ArrayList TraverseBTree(int p_intRootId)
        {
            ArrayList pages = null;
            try
            {
                // First collect the leaves reachable through branch records from the root, then
                // add leaves reachable only through sibling pointers; the same list object is
                // extended in place.
                pages = ReadBranchPageAdvance(p_intRootId);

                // Passing by ref lets TraverseLinkList append to this list; its bool result is
                // ignored, so a failure there still returns the leaves gathered so far.
                TraverseLinkList(ref pages);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers get whatever list was built
                // before the failure.
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
            }
            return pages;
        }
        /// <summary>
        /// Looks only one level down: returns, in tag order, the child page numbers of branch page
        /// p_intPage whose own header carries the LEAF flag; any exception is swallowed and the
        /// partial list is returned.
        /// </summary>
        private ArrayList ReadParentOfLeaf(int p_intPage)
        {
            ArrayList pglst = null;
            // Tag 0 is skipped. Tag n lies 4*(n+1) bytes before the end of the page body, so index
            // 1 pairs with offset 8.
            int intTmIdx = 1;
            try
            {
                pglst = new ArrayList();
                EdbPage pg = m_appVariables.m_objHelper.GetEdbPageInstance(p_intPage, m_appVariables);
                int intTagOffSet = 8;
                Int16 i16Size = 0;
                Int16 i16PreOffset = 0;
                Int16 i16Flags = 0;
                byte[] btTag = new byte[4];
                byte[] btLrgPage = pg.pageBody;
                Stream strLrgPg = new MemoryStream(btLrgPage);
                BinaryReader brdrLrgPg = new BinaryReader(strLrgPg);
                // TagMicFree bounds the loop, so tags 1 through TagMicFree-1 are read; with
                // TagMicFree of 1 or less the list stays empty.
                while (intTmIdx < pg.m_pgHead.TagMicFree)
                {
                    // Example: for a body of N bytes, tag 1 is read at N-8, tag 2 at N-12, and so
                    // on.
                    brdrLrgPg.BaseStream.Seek(m_appVariables.m_intPgBodySize - intTagOffSet, SeekOrigin.Begin);
                    btTag = brdrLrgPg.ReadBytes(4);
                    // The size is reset before each scan. The check below accepts only tags whose
                    // size is above 0 and below the page size; other tags are skipped while the
                    // loop goes on.
                    i16Size = 0;
                    // Scan page tag.
                    if (EdbTable.ScanPageTag(ref btTag, out i16Size, out i16Flags, out i16PreOffset, m_appVariables.m_intPageSize)
                        && i16Size < m_appVariables.m_intPageSize && i16Size > 0)
                    {
                        BranchRecord branchRecord = GetBranchPageRecord(ref btLrgPage, i16Size, ref i16Flags, i16PreOffset);
                        EdbPage pg1 = m_appVariables.m_objHelper.GetEdbPageInstance(branchRecord.m_intChildPgNo, m_appVariables);
                        if ((pg1.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                        {
                            pglst.Add(branchRecord.m_intChildPgNo);
                        }
                    }
                    // Offset and index advance together even for skipped tags, which keeps them
                    // aligned.
                    intTagOffSet += 4;
                    intTmIdx++;
                }
            }
            catch (Exception ex)
            {

            }

            return pglst;

        }
        /// <summary>
        /// Extends the list in place with leaves reachable through sibling pointers. For every
        /// entry it walks PreviousPageNumber backwards, and from the current last entry it walks
        /// NextPageNumber forwards, adding each page not yet present until it meets a zero link or
        /// a listed page. Because Count is re-read on each pass, appended pages are visited too.
        /// Example: from [7], where 7 has no previous page and links forward to 8, then 9, then 0,
        /// the result is [7, 8, 9]. Returns true unless an exception occurs.
        /// </summary>
        internal bool TraverseLinkList(ref ArrayList p_objPglst)
        {
            EdbPage pgInfo = new EdbPage();
            bool bResult = false;
            try
            {
                if (p_objPglst != null)
                {
                    for (int i = 0; i < p_objPglst.Count; i++)
                    {
                        // A stop request ends the walk and keeps the pages found so far. The inner
                        // checks end only the current chain; this check ends the outer loop at the
                        // next entry.
                        if (m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance((int)p_objPglst[i], m_appVariables);
                        // Every visited page is added, so the Contains test stops the backward
                        // walk at the first page already listed.
                        while (!p_objPglst.Contains(pgInfo.m_pgHead.PreviousPageNumber) && pgInfo.m_pgHead.PreviousPageNumber != 0)
                        {
                            if (m_appVariables.isStopEventRaised)
                            {
                                break;
                            }
                            p_objPglst.Add(pgInfo.m_pgHead.PreviousPageNumber);
                            pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(pgInfo.m_pgHead.PreviousPageNumber, m_appVariables);
                        }

                        // The forward chain is followed only from the entry that is last at that
                        // moment; pages it appends lengthen the list, so the loop reaches them as
                        // well.
                        if (i + 1 == p_objPglst.Count)
                        {
                            // The page is reloaded because pgInfo now holds the last page of the
                            // backward walk, not entry i.
                            pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance((int)p_objPglst[i], m_appVariables);

                            while (!p_objPglst.Contains(pgInfo.m_pgHead.NextPageNumber) && pgInfo.m_pgHead.NextPageNumber != 0)
                            {
                                if (m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }
                                p_objPglst.Add(pgInfo.m_pgHead.NextPageNumber);
                                pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(pgInfo.m_pgHead.NextPageNumber, m_appVariables);
                            }
                        }
                    }

                }
                bResult = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                // pgInfo starts as an empty EdbPage, so this line runs even when no page was
                // loaded.
                pgInfo.pageBody = null;
            }
            return bResult;
        }
        /// <summary>
        /// Read all leaf pages under Parent branch page
        /// </summary>
        /// <param name="p_intNodeId">parent branch page</param>
        private ArrayList ReadBranchPageAdvance(int p_intNodeId)
        {
            // A fresh visited set per top-level call means separate walks do not share skipped
            // pages.
            return ReadBranchPageAdvance(p_intNodeId, new HashSet<int>());
        }

        /// <summary>
        /// Collects, depth first and in tag order, the leaf page numbers below p_intNodeId. A leaf
        /// node returns itself. For a branch, a child flagged ROOT or lacking BRANCH is recursed
        /// into, and a child carrying both BRANCH and LEAF is added directly; a child with BRANCH
        /// but neither ROOT nor LEAF adds nothing. Exceptions are swallowed, so a damaged page
        /// yields the leaves gathered before it.
        /// </summary>
        private ArrayList ReadBranchPageAdvance(int p_intNodeId, HashSet<int> p_visitedPages)
        {
            EdbPage pgInfo = new EdbPage();
            EdbPage pgInfo1 = new EdbPage();
            ArrayList pglst = null;
            ArrayList pglst1 = null;
            int intTmIdx = 1;
            Stream str = null;
            BinaryReader brdrBranch = null;
            byte[] btTag = null;
            byte[] btBranchPage = null;
            try
            {
                pglst = new ArrayList();
                // HashSet.Add returns false for a page already seen in this walk, so a repeated
                // child reference returns an empty list instead of recursing again.
                if (!p_visitedPages.Add(p_intNodeId))
                {
                    return pglst;
                }
                pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(p_intNodeId, m_appVariables);
                int intTagOffSet = 8;
                Int16 i16Size = 0;
                Int16 i16PreOffset = 0;
                Int16 i16Flags = 0;
                btTag = new byte[4];
                btBranchPage = pgInfo.pageBody;
                str = new MemoryStream(btBranchPage);
                brdrBranch = new BinaryReader(str);
                // A leaf node yields a one-item list, and none of its tags are read.
                if ((pgInfo.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                {
                    pglst.Add(p_intNodeId);

                }
                else
                {
                    // Same tag layout as in ReadParentOfLeaf: index 1 starts 8 bytes before the
                    // body end, and each later tag sits 4 bytes earlier.
                    while (intTmIdx < pgInfo.m_pgHead.TagMicFree)
                    {
                        brdrBranch.BaseStream.Seek(m_appVariables.m_intPgBodySize - intTagOffSet, SeekOrigin.Begin);
                        btTag = brdrBranch.ReadBytes(4);
                        i16Size = 0;
                        // Scan page tag.
                        if (EdbTable.ScanPageTag(ref btTag, out i16Size, out i16Flags, out i16PreOffset, m_appVariables.m_intPageSize)
                            && i16Size < m_appVariables.m_intPageSize && i16Size > 0)
                        {
                            // This check runs only for valid tags, so a stop request ends the loop
                            // at the next decodable tag and returns the partial list.
                            if (m_appVariables.isStopEventRaised)
                            {
                                break;
                            }
                            BranchRecord branchRecord = GetBranchPageRecord(ref btBranchPage, i16Size, ref i16Flags, i16PreOffset);
                            pgInfo1 = m_appVariables.m_objHelper.GetEdbPageInstance(branchRecord.m_intChildPgNo, m_appVariables);
                            // The recursive call handles both kinds of child: for a leaf it
                            // returns just the child's number, and for a root-flagged branch it
                            // descends further.
                            if ((pgInfo1.m_pgHead.Flags & (Int32)PageFlags.ROOT) == (Int32)PageFlags.ROOT
                                || (pgInfo1.m_pgHead.Flags & (Int32)PageFlags.BRANCH) != (Int32)PageFlags.BRANCH)
                            {
                                // The shared visited set is passed down, so the whole walk reads
                                // each page at most once.
                                pglst1 = ReadBranchPageAdvance(branchRecord.m_intChildPgNo, p_visitedPages);
                                pglst.AddRange(pglst1);
                            }
                            else if ((pgInfo1.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                            {
                                //Add First Page.
                                pglst.Add(branchRecord.m_intChildPgNo);
                            }
                        }
                        intTagOffSet += 4;
                        intTmIdx++;

                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (str != null)
                {
                    str.Close();
                    str = null;
                }
                if (brdrBranch != null)
                {
                    brdrBranch.Close();
                    brdrBranch = null;
                }
                // AddRange has already copied the child results into pglst, so clearing pglst1
                // does not affect the returned list.
                if (pglst1 != null)
                {
                    pglst1.Clear();
                    pglst1 = null;
                }
                pgInfo.pageBody = null;
                pgInfo1.pageBody = null;
                btTag = null;
                btBranchPage = null;

            }
            return pglst;
        }
        /// <summary>
        /// Reads all child branch pages under root branch page
        /// </summary>
        /// <param name="p_intNodeId">id of root branch page</param>
        /// <returns>all leaf pages under root branch</returns>
        private ArrayList ReadBranchPage(int p_intNodeId, ref bool p_boolisUnwind)
        {
            // Starts a depth-first search with a new visited set; p_boolisUnwind becomes true once
            // a leaf chain has been gathered.
            return ReadBranchPage(p_intNodeId, ref p_boolisUnwind, new HashSet<int>());
        }

        /// <summary>
        /// Descends in tag order to the first leaf reached and returns that leaf plus every page
        /// found by following its NextPageNumber links. The ref flag p_boolisUnwind is shared
        /// through the recursion. Once it is set, each caller returns its list at once instead of
        /// scanning further tags, so at most one leaf chain is collected. Errors are logged with
        /// the page number, and the partial list is returned.
        /// </summary>
        private ArrayList ReadBranchPage(int p_intNodeId, ref bool p_boolisUnwind, HashSet<int> p_visitedPages)
        {
            ArrayList pglst = null;
            byte[] btTag = null;
            byte[] btBranchPage = null;
            Stream str = null;
            BinaryReader brdrBranch = null;
            int intTmIdx = 1;
            try
            {
                pglst = new ArrayList();
                if (!p_visitedPages.Add(p_intNodeId))
                {
                    return pglst;
                }

                EdbPage pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(p_intNodeId, m_appVariables);

                int intTagOffSet = 8;
                Int16 i16Size = 0;
                Int16 i16PreOffset = 0;
                Int16 i16Flags = 0;
                btTag = new byte[4];
                btBranchPage = pgInfo.pageBody;
                str = new MemoryStream(btBranchPage);
                brdrBranch = new BinaryReader(str);

                if ((pgInfo.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                {
                    pglst.Add(p_intNodeId);

                    // The page is loaded again for the sibling walk. The loop adds each
                    // NextPageNumber while the current page is flagged LEAF and stops at a zero
                    // link.
                    pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(p_intNodeId, m_appVariables);

                    while (pgInfo.m_pgHead.NextPageNumber != 0)
                    {
                        if ((pgInfo.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                        {
                            pglst.Add(pgInfo.m_pgHead.NextPageNumber);
                        }
                        pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(pgInfo.m_pgHead.NextPageNumber, m_appVariables);
                    }

                    // Setting the flag makes every recursive caller return immediately with this
                    // list.
                    p_boolisUnwind = true;
                    return pglst;
                }
                // Branch handling mirrors ReadBranchPageAdvance: tags start at index 1 and only
                // valid sizes are used. Children flagged ROOT or lacking BRANCH are recursed into,
                // and children carrying BRANCH and LEAF start a leaf chain.
                while (intTmIdx < pgInfo.m_pgHead.TagMicFree)
                {
                    brdrBranch.BaseStream.Seek(m_appVariables.m_intPgBodySize - intTagOffSet, SeekOrigin.Begin);
                    btTag = brdrBranch.ReadBytes(4);
                    // Scan page tag.

                    i16Size = 0;
                    if (EdbTable.ScanPageTag(ref btTag, out i16Size, out i16Flags, out i16PreOffset, m_appVariables.m_intPageSize)
                        && i16Size < m_appVariables.m_intPageSize && i16Size > 0)
                    {
                        BranchRecord branchRecord = GetBranchPageRecord(ref btBranchPage, i16Size, ref i16Flags, i16PreOffset);

                        EdbPage pgInfo1 = m_appVariables.m_objHelper.GetEdbPageInstance(branchRecord.m_intChildPgNo, m_appVariables);
                        if ((pgInfo1.m_pgHead.Flags & (Int32)PageFlags.ROOT) == (Int32)PageFlags.ROOT
                            || (pgInfo1.m_pgHead.Flags & (Int32)PageFlags.BRANCH) != (Int32)PageFlags.BRANCH)
                        {
                            ArrayList pglst1 = ReadBranchPage(branchRecord.m_intChildPgNo, ref p_boolisUnwind, p_visitedPages);
                            pglst.AddRange(pglst1);
                            // A set flag means a leaf chain was found below, so the remaining tags
                            // of this page are not read.
                            if (p_boolisUnwind)
                            {
                                return pglst;
                            }
                        }
                        else if ((pgInfo1.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                        {
                            pglst.Add(branchRecord.m_intChildPgNo);


                            // From this child the sibling links are followed forward. Contains
                            // keeps a page from being added twice to this list, and the walk ends
                            // at a zero link.
                            pgInfo1 = m_appVariables.m_objHelper.GetEdbPageInstance(branchRecord.m_intChildPgNo, m_appVariables);

                            EdbEngine.ObjectHolder.m_objLogFile.Info("Child " + branchRecord.m_intChildPgNo.ToString());

                            while (pgInfo1.m_pgHead.NextPageNumber != 0)
                            {
                                if ((pgInfo1.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF && !pglst.Contains(pgInfo1.m_pgHead.NextPageNumber))
                                {
                                    pglst.Add(pgInfo1.m_pgHead.NextPageNumber);
                                }

                                pgInfo1 = m_appVariables.m_objHelper.GetEdbPageInstance(pgInfo1.m_pgHead.NextPageNumber, m_appVariables);
                            }
                            // Only the first BRANCH and LEAF child is expanded; the tags after it
                            // are not read.
                            p_boolisUnwind = true;
                            return pglst;
                        }
                    }
                    intTmIdx++;
                    intTagOffSet += 4;
                }
            }
            catch (EdbException e)
            {
                // Failures are logged with the node number and not rethrown, so callers, including
                // recursive ones, continue with the partial list.
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message + "at page : " + p_intNodeId.ToString());
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace.ToString());
            }
            catch (Exception e)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error("Error occurred while reading branch page : " + p_intNodeId.ToString());
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
            }
            finally
            {
                btTag = null;
                btBranchPage = null;
                if (str != null)
                {
                    str.Close();
                    str = null;
                }
                if (brdrBranch != null)
                {
                    brdrBranch.Close();
                    brdrBranch = null;
                }
            }

            return pglst;
        }
        /// <summary>
        /// Read record of branch page
        /// </summary>
        /// <param name="p_btPageBody">branch page</param>
        /// <param name="p_intRecOffset">records offset</param>
        /// <param name="p_i16TagFlg">flags</param>
        /// <param name="p_i16Size">size</param>
        /// <returns>Branch page record instance</returns>
        private BranchRecord GetBranchPageRecord(ref byte[] p_btPageBody, int p_intRecOffset, ref Int16 p_i16TagFlg, Int16 p_i16Size)
        {
            // Decodes one branch record at p_intRecOffset: an optional common key size, a local
            // key size, the local key bytes, and a 32-bit child page number, all read
            // little-endian. p_i16TagFlg is both input and output: on 16K and 32K pages it is
            // overwritten from the record's first word, and its COMMON bit decides whether a
            // common key size is present. p_i16Size is not read. Any failure is rethrown as
            // EdbException 0xE0000005 with the offset.
            Stream str = null;
            BinaryReader brdrBranch = null;
            BranchRecord branchPgRecord = null;
            byte[] pgKey = null;
            try
            {
                str = new MemoryStream(p_btPageBody);
                brdrBranch = new BinaryReader(str);
                branchPgRecord = new BranchRecord();
                // The body is wrapped in a new stream, so the caller's reader position is left
                // untouched.
                brdrBranch.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);
                //Branch page.
                if (m_appVariables.m_intPageSize == (int)PageSize._32K || m_appVariables.m_intPageSize == (int)PageSize._16K)
                {
                    // On these page sizes the flag bits are taken from the record's first word.
                    // Stepping back 2 bytes lets that same word be read again below as a key size.
                    UInt16 u16PreOffset = brdrBranch.ReadUInt16();
                    //Read Tag flag.
                    p_i16TagFlg = (Int16)EdbTable.GetPageTagFlag(ref u16PreOffset);
                    brdrBranch.BaseStream.Position = brdrBranch.BaseStream.Position - 2;
                }
                // Masking with 8191 keeps the low 13 bits of each size word and discards the top
                // 3.
                if ((Int16)(p_i16TagFlg & (Int16)EXTENT_TYPE_FLAGS.COMMON) == (Int16)EXTENT_TYPE_FLAGS.COMMON)
                    branchPgRecord.m_ui16CommonPgKeySize = (UInt16)(brdrBranch.ReadUInt16() & 8191);
                branchPgRecord.m_ui16LocalPgKeySz = (UInt16)(brdrBranch.ReadUInt16() & 8191);
                // If the body ends early, ReadBytes returns fewer bytes and ReadInt32 then throws,
                // which becomes an EdbException.
                pgKey = new byte[(int)branchPgRecord.m_ui16LocalPgKeySz];
                pgKey = brdrBranch.ReadBytes((Int16)branchPgRecord.m_ui16LocalPgKeySz);
                // The key becomes uppercase hex without separators, two characters per byte. For
                // example, bytes 0x7F and 0x01 give 7F01, the form that SearchLeafPage compares.
                branchPgRecord.m_strLocalPgKey = BitConverter.ToString(pgKey);
                branchPgRecord.m_strLocalPgKey = branchPgRecord.m_strLocalPgKey.Replace("-", "");
                branchPgRecord.m_intChildPgNo = brdrBranch.ReadInt32();
            }
            catch (Exception e)
            {
                throw new EdbException(0xE0000005u, "Error occurred while reading branch record offset : " + p_intRecOffset.ToString() + Environment.NewLine + "Error: " + e.Message);
            }
            finally
            {
                if (pgKey != null)
                    pgKey = null;
                if (str != null)
                {
                    str.Close();
                    str = null;
                }
                if (brdrBranch != null)
                {
                    brdrBranch.Close();
                    brdrBranch = null;
                }
            }

            return branchPgRecord;
        }
        /// <summary>
        /// Ignores p_intPgNum and returns a new empty EdbPage; the methods here load pages through
        /// m_appVariables.m_objHelper.
        /// </summary>
        private EdbPage GetEdbPageInstance(int p_intPgNum)
        {
            return new EdbPage();
        }

        #endregion

        #region Search page

        /// <summary>
        /// Search for leaf page under provided branch page for given search key.
        /// </summary>
        /// <param name="p_intBranchPgNo">Parent Branch Page No</param>
        /// <param name="p_strSearchKey">index key to be serached</param>
        /// <returns>Leaf page no</returns>
        internal int SearchLeafPage(int p_intBranchPgNo, ref string p_strSearchKey)
        {
            // Starts a descent with a fresh visited set; the result is 0 when no leaf is found.
            return SearchLeafPage(p_intBranchPgNo, ref p_strSearchKey, new HashSet<int>());
        }

        /// <summary>
        /// Descends from p_intBranchPgNo toward the leaf for p_strSearchKey. On a branch page, tag
        /// 0 supplies the common key prefix. Each later tag is a branch record whose full key is
        /// rebuilt from that prefix and its local key. The first record whose key is greater than
        /// the search key chooses the child to recurse into, and a key-less record in the last tag
        /// is followed outright. Returns the leaf page number, or 0 on a revisit, no match, a stop
        /// request or an error.
        /// </summary>
        private int SearchLeafPage(int p_intBranchPgNo, ref string p_strSearchKey, HashSet<int> p_visitedPages)
        {
            int leafId = 0;
            int intTmIdx = 0;
            byte[] btTag = null;
            byte[] pgInfo1 = null;
            Stream str = null;
            BinaryReader brdrBranch = null;
            try
            {
                // A page already seen in this descent returns 0, which ends a cycle of child
                // references.
                if (!p_visitedPages.Add(p_intBranchPgNo))
                {
                    return leafId;
                }
                EdbPage pgInfo = m_appVariables.m_objHelper.GetEdbPageInstance(p_intBranchPgNo, m_appVariables);
                // Unlike the collecting walks, this loop starts at tag 0, so the first tag is read
                // 4 bytes before the body end.
                int intTagOffSet = 4;
                string strCommonPageKey = "";
                Int16 i16Size = 0;
                Int16 i16PreOffset = 0;
                Int16 i16Flags = 0;
                btTag = new byte[4];
                pgInfo1 = pgInfo.pageBody;
                str = new MemoryStream(pgInfo1);
                brdrBranch = new BinaryReader(str);
                EdbEngine.ObjectHolder.m_objLogFile.Info($"In Search Leaf {pgInfo.m_pgHead.TagMicFree}");

                // A leaf page is its own answer, and no tags are read.
                if ((pgInfo.m_pgHead.Flags & (Int32)PageFlags.LEAF) == (Int32)PageFlags.LEAF)
                {
                    leafId = p_intBranchPgNo;
                }
                else
                {
                    while (intTmIdx < pgInfo.m_pgHead.TagMicFree)
                    {
                        if (m_appVariables.isStopEventRaised)
                        {
                            break;
                        }

                        brdrBranch.BaseStream.Seek(m_appVariables.m_intPgBodySize - intTagOffSet, SeekOrigin.Begin);
                        btTag = brdrBranch.ReadBytes(4);
                        // Scan tag
                        if (EdbTable.ScanPageTag(ref btTag, out i16Size, out i16Flags, out i16PreOffset, m_appVariables.m_intPageSize))
                        {
                            // Invalid tag.
                            if (i16Size >= m_appVariables.m_intPageSize)
                            {
                                // A size at or above the page size ends the scan of this page,
                                // whereas the collecting walks skip such tags.
                                break;
                            }
                            BranchRecord branchRec = null;
                            //Local Key is 0 for a page, So for first common key read common page key.
                            if (intTmIdx == 0)
                            {
                              // Tag 0 is read as the common key only on pages without the ROOT
                              // flag; a root page gets no common prefix.
                              if ((pgInfo.m_pgHead.Flags & (Int32)PageFlags.ROOT) != (Int32)PageFlags.ROOT)
                                 strCommonPageKey = GetCommonPageKey(ref pgInfo1, i16Size, i16Flags, i16PreOffset);
                            }
                            else
                            {
                                string strKey = "";
                                // GetBranchPageRecord may rewrite i16Flags on 16K and 32K pages,
                                // and the rewritten value is what the COMMON test below sees.
                                branchRec = GetBranchPageRecord(ref pgInfo1, i16Size, ref i16Flags, i16PreOffset);
                                if (branchRec.m_strLocalPgKey == "")
                                {
                                    // A key-less record in the last tag position is followed
                                    // without any comparison, so a search larger than every keyed
                                    // record ends up there.
                                    if (intTmIdx == pgInfo.m_pgHead.TagMicFree - 1)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("**************Key Less entry**********");
                                        leafId = SearchLeafPage(branchRec.m_intChildPgNo, ref p_strSearchKey, p_visitedPages);
                                        break;
                                    }
                                }
                                //If page is child page then it will have its parents common page key length and page key length
                                //E.g If search for mailbox thay page will have 30 bytes of common page key and 2 bytes of page key, so we have to concatenate it.
                                //First key is Key Less Index (max value) so, avoid it for comparison
                                if ((i16Flags & (Int16)EXTENT_TYPE_FLAGS.COMMON) == (Int16)EXTENT_TYPE_FLAGS.COMMON)
                                {
                                    // The prefix length is in bytes while the key is hex, hence
                                    // the factor 2. Example: common key 0011223344, common size 2
                                    // and local key 55 give strKey 001155. If the prefix is too
                                    // short, Substring throws, and the outer handler logs it and
                                    // returns 0.
                                    strKey = strCommonPageKey.Substring(0, (branchRec.m_ui16CommonPgKeySize * 2));
                                }
                                strKey += branchRec.m_strLocalPgKey;
                                // A comparison failure is logged here, and the scan continues with
                                // the next tag.
                                try
                                {
                                    //Compare local page key with search key, if greater traverse into child for leaf.
                                    if (IsSearchKeyGreaterThanLocalPageKey(p_strSearchKey, strKey))
                                    {
                                        // Tags are compared in stored order; the first record
                                        // whose key exceeds the search key decides the child, and
                                        // the loop stops.
                                        leafId = SearchLeafPage(branchRec.m_intChildPgNo, ref p_strSearchKey, p_visitedPages);
                                        break;
                                    }
                                }
                                catch (EdbException e)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(e.m_strErrorMsg);
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace.ToString());
                                }
                            }

                        }

                        intTmIdx++;
                        intTagOffSet += 4;

                    }
                }
            }
            catch (EdbException e)
            {
                // Errors end the search of this page and return the leafId held so far.
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.m_uintErrorCode.ToString() + " : " + e.m_strErrorMsg + " Page No :" + p_intBranchPgNo.ToString());
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace.ToString());
            }
            catch (Exception e)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(e.StackTrace);
            }
            finally
            {
                btTag = null;
                pgInfo1 = null;
                if (str != null)
                {
                    str.Close();
                    str = null;

                }
                if (brdrBranch != null)
                {
                    brdrBranch.Close();
                    brdrBranch = null;
                }
            }
            return leafId;

        }
        /// <summary>
        /// Compares two hex keys as big integers after right-padding the page key with zeros to the
        /// search key's length, which aligns their leading bytes. Returns true only when the padded
        /// page key is strictly greater than the search key; equal keys are logged and give false.
        /// Example: search 0A1B and page key 0B become 0A1B and 0B00, so the result is true. A
        /// longer page key is neither padded nor cut. Parse failures are rethrown as EdbException
        /// 0xE0000007 carrying both keys.
        /// </summary>
        private bool IsSearchKeyGreaterThanLocalPageKey(string p_strIndexKey, string p_strLocalPgKey)
        {
            bool bResult = false;
            try
            {
                if (p_strLocalPgKey.Length < p_strIndexKey.Length)
                {
                    while (p_strLocalPgKey.Length != p_strIndexKey.Length)
                    {
                        p_strLocalPgKey += "0";
                    }
                }
                IntX idxKey = IntX.Parse(p_strIndexKey, 16);
                IntX pgKey = IntX.Parse(p_strLocalPgKey, 16);
                if (pgKey == idxKey)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Keys are equal!!");

                }
                else if (pgKey > idxKey)
                {
                    bResult = true;
                }
                else
                    bResult = false;
            }
            catch (Exception e)
            {
                throw new EdbException(0xE0000007u, "Error occurred while comparing keys : Idx key - " + p_strIndexKey +" Local Key - " + p_strLocalPgKey + Environment.NewLine + e.Message);
            }

            return bResult;
        }


        #endregion


        #region PageUtility

        /// <summary>
        /// Read common key of a branch page
        /// </summary>
        /// <param name="p_btPageBody">Branch page body</param>
        internal string GetCommonPageKey(ref byte[] p_btPageBody, int p_intRecOffset, Int16 p_i16TagFlg, Int16 p_i16Size)
        {
            // Reads p_i16Size bytes starting at p_intRecOffset and returns them as uppercase hex
            // without separators; p_i16TagFlg is not read. Any failure, such as a negative size,
            // becomes EdbException 0xE0000006, and the inner message is not kept.
            Stream str = null;
            BinaryReader brdr = null;
            String strRetKey = null;
            byte[] intCommonPgKey = null;
            try
            {
                str = new MemoryStream(p_btPageBody);
                brdr = new BinaryReader(str);
                brdr.BaseStream.Seek(p_intRecOffset, SeekOrigin.Begin);
                intCommonPgKey = new byte[p_i16Size];
                // ReadBytes returns fewer bytes when the body ends first, so the key can be
                // shorter than p_i16Size.
                intCommonPgKey = brdr.ReadBytes(p_i16Size);
                strRetKey = BitConverter.ToString(intCommonPgKey);
                strRetKey = strRetKey.Replace("-", "");
            }
            catch (Exception e)
            {

                throw new EdbException(0xE0000006u, "Error occurred while reading common page key.");
            }
            finally
            {
                brdr.Close();
                intCommonPgKey = null;
            }

            return strRetKey;
        }
        #endregion

        #endregion
    }
}
