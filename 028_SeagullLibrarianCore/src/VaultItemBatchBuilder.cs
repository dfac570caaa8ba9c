/*
 * Turns lists of repository nodes, transactions or revisions into lists of VaultItem. Each public
 * Build overload first calls its matching DoBatching. That method scans the requested properties
 * and calls only the static bulk loaders those properties need. The overload then walks the input
 * in order and hands each element to the base single-item Build. The lists the loaders return are
 * used only to feed the next loader.
 */
using System;
using System.Collections.Generic;
using Seagull.Framework;

namespace Seagull.Librarian.Core
{
   class VaultItemBatchBuilder : VaultItemBuilder
   {
      /// <summary>
      /// The DoBatching overloads read _requested to decide which related data to load.
      /// </summary>
      public VaultItemBatchBuilder(IEnumerable<VaultItem.Property> requested)
         : base(requested)
      { }

      #region <Batch>

      /// <summary>
      /// The result keeps input order but may be shorter. A non-directory node with no Item is
      /// dropped, and with AllowedOnly set a file with no allowed revision is dropped too. Example:
      /// a directory, a file whose Item is null and an AllowedOnly file with no allowed revision
      /// yield a one-element list holding the directory.
      /// </summary>
      public List<VaultItem> Build(IList<RepositoryNode> locations, ListingFlags flags)
      {
         DoBatching(locations);
         List<VaultItem> list = new List<VaultItem>();
         VaultItem item;
         foreach (RepositoryNode location in locations)
         {
            // Reset on each pass so an item built from an earlier node's revision cannot carry
            // over; null means fall back to building from the node.
            item = null;
            if (!location.Entity.IsDirectory)
            {
               if (location.Item == null)
                  continue;
               if ((flags & ListingFlags.AllowedOnly) != 0)
               {
                  RepositoryRevision revision = location.Item.GetLastAllowedRevision();
                  if (revision == null)
                     continue;
                  // With AllowedOnly, a file is built from its last allowed revision rather than
                  // from the node.
                  item = Build(revision);
               }
            }
            // Reached for directories, and for files when AllowedOnly is not set.
            if (item == null)
               item = Build(location);
            list.Add(item);
         }
         return list;
      }

      /// <summary>
      /// One item per transaction, in input order, with nothing skipped.
      /// </summary>
      public List<VaultItem> Build(IList<RepositoryTransaction> transactions)
      {
         DoBatching(transactions);
         List<VaultItem> list = new List<VaultItem>();
         VaultItem item;
         foreach (RepositoryTransaction transaction in transactions)
         {
            item = Build(transaction);
            list.Add(item);
         }
         return list;
      }

      /// <summary>
      /// One item per revision, in input order; unlike the node overload there are no flags and no
      /// skipping.
      /// </summary>
      public List<VaultItem> Build(IList<RepositoryRevision> revisions)
      {
         DoBatching(revisions);
         List<VaultItem> list = new List<VaultItem>();
         VaultItem item;
         foreach (RepositoryRevision revision in revisions)
         {
            item = Build(revision);
            list.Add(item);
         }
         return list;
      }

      void DoBatching(IList<RepositoryNode> locations)
      {
         // Only file nodes drive bulk loading: if every node is a directory, or the list is empty,
         // the method returns before loading anything.
         bool needsRevision = false;
         foreach (RepositoryNode node in locations)
         {
            if (!node.Entity.IsDirectory)
            {
               needsRevision = true;
               break;
            }
         }
         if (!needsRevision)
            return;
         bool needsNode = false;
         bool needsHeadRevision = false;
         bool needsHeadRevisionChildRevision = false;
         bool needsRevisionTransaction = false;
         bool needsLastTransaction = false;
         // Maps each requested property to the loads it depends on; Name, Path, IsDirectory and
         // ConnectionString add nothing.
         foreach (VaultItem.Property property in _requested)
         {
            switch (property)
            {
               case VaultItem.Property.CreatedTime:
               case VaultItem.Property.ItemID:
                  needsNode = true;
                  break;

               case VaultItem.Property.ModifiedTime:
               case VaultItem.Property.Comment:
               case VaultItem.Property.DomainUserName:
               case VaultItem.Property.UserName:
               case VaultItem.Property.UserDisplayName:
               case VaultItem.Property.UserPrincipalName:
               case VaultItem.Property.Computer:
               case VaultItem.Property.Transaction:
               case VaultItem.Property.TransactionID:
               case VaultItem.Property.TransactionType:
               case VaultItem.Property.Action:
                  needsNode = true;
                  needsLastTransaction = true;
                  break;

               case VaultItem.Property.Revision:
               case VaultItem.Property.HeadRevision:
               case VaultItem.Property.Size:
               case VaultItem.Property.Bytes:
               case VaultItem.Property.Preview:
               case VaultItem.Property.State:
               case VaultItem.Property.IsPublished:
                  needsNode = true;
                  needsHeadRevision = true;
                  break;

               case VaultItem.Property.IsInDraft:                        // based on child revisions of head revision
                  needsNode = true;
                  needsHeadRevision = true;
                  needsHeadRevisionChildRevision = true;
                  break;

               // Transactions of head revisions can only be fetched once the head revisions
               // themselves are loaded.
               case VaultItem.Property.RevisionTransaction:
                  needsNode = true;
                  needsHeadRevision = true;
                  needsRevisionTransaction = true;
                  break;

               case VaultItem.Property.Name:
               case VaultItem.Property.Path:
               case VaultItem.Property.IsDirectory:
               case VaultItem.Property.ConnectionString:
                  break;
            }
         }
         if (needsNode)
         {
            // Items are fetched for every location, directories included, and head revisions and
            // last transactions are then loaded from these items.
            List<RepositoryItem> items = RepositoryNode.GetItems(locations);
            if (needsHeadRevision)
            {
               List<RepositoryRevision> revisions = RepositoryItem.GetHeadRevisions(items);
               // Child revisions and revision transactions both hang off the head revisions, so
               // they are only loaded inside this branch.
               if (needsHeadRevisionChildRevision)
                  RepositoryRevision.GetChildRevisions(revisions);
               if (needsRevisionTransaction)
                  RepositoryRevision.GetTransactions(revisions);
            }
            if (needsLastTransaction)
               RepositoryItem.GetLastTransactions(items);
         }
      }

      /// <summary>
      /// Revisions of the transactions are loaded for revision-based properties, and their
      /// transactions are loaded for RevisionTransaction. Actions are loaded for TransactionType
      /// and Action. User, time and comment properties trigger no extra loads here.
      /// </summary>
      void DoBatching(IList<RepositoryTransaction> transactions)
      {
         bool needsRevision = false;
         bool needsTransaction = false;
         bool needsAction = false;
         foreach (VaultItem.Property property in _requested)
         {
            switch (property)
            {
               case VaultItem.Property.Revision:
               case VaultItem.Property.HeadRevision:
               case VaultItem.Property.Size:
               case VaultItem.Property.Bytes:
               case VaultItem.Property.Preview:
               case VaultItem.Property.State:
               case VaultItem.Property.IsPublished:
                  needsRevision = true;
                  break;

               case VaultItem.Property.RevisionTransaction:
                  needsRevision = true;
                  needsTransaction = true;
                  break;

               case VaultItem.Property.TransactionType:
               case VaultItem.Property.Action:
                  needsAction = true;
                  break;

               case VaultItem.Property.Name:
               case VaultItem.Property.Path:
               case VaultItem.Property.IsDirectory:
               case VaultItem.Property.Computer:
               case VaultItem.Property.ModifiedTime:
               case VaultItem.Property.Comment:
               case VaultItem.Property.DomainUserName:
               case VaultItem.Property.UserName:
               case VaultItem.Property.UserDisplayName:
               case VaultItem.Property.UserPrincipalName:
               case VaultItem.Property.ItemID:
               case VaultItem.Property.Transaction:
               case VaultItem.Property.TransactionID:
               case VaultItem.Property.IsInDraft:
               case VaultItem.Property.ConnectionString:
                  break;
            }
         }
         if (needsRevision)
         {
            List<RepositoryRevision> revisions = RepositoryTransaction.GetRevisions(transactions);
            if (needsTransaction)
               RepositoryRevision.GetTransactions(revisions);
         }
         // Actions are loaded on the input transactions directly, whether or not the revision
         // branch ran.
         if (needsAction)
            RepositoryTransaction.GetActions(transactions);
      }

      /// <summary>
      /// Most user, time and comment properties, and IsInDraft, need the revisions' transactions.
      /// TransactionType and Action also need actions, which are loaded from those transactions, so
      /// the transaction load comes first.
      /// </summary>
      void DoBatching(IList<RepositoryRevision> revisions)
      {
         bool needsTransaction = false;
         bool needsAction = false;
         foreach (VaultItem.Property property in _requested)
         {
            switch (property)
            {
               case VaultItem.Property.ModifiedTime:
               case VaultItem.Property.Comment:
               case VaultItem.Property.DomainUserName:
               case VaultItem.Property.UserName:
               case VaultItem.Property.UserDisplayName:
               case VaultItem.Property.UserPrincipalName:
               case VaultItem.Property.Computer:
               case VaultItem.Property.Transaction:
               case VaultItem.Property.TransactionID:
               case VaultItem.Property.RevisionTransaction:
               case VaultItem.Property.IsInDraft:
                  needsTransaction = true;
                  break;

               case VaultItem.Property.TransactionType:
               case VaultItem.Property.Action:
                  needsTransaction = true;
                  needsAction = true;
                  break;

               case VaultItem.Property.Name:
               case VaultItem.Property.Path:
               case VaultItem.Property.IsDirectory:
               case VaultItem.Property.Revision:
               case VaultItem.Property.HeadRevision:
               case VaultItem.Property.ConnectionString:
                  break;
            }
         }
         if (needsTransaction)
         {
            // The returned transactions feed the action load. A request for only Name and Revision
            // sets neither flag and fetches nothing.
            List<RepositoryTransaction> transactions = RepositoryRevision.GetTransactions(revisions);
            if (needsAction)
               RepositoryTransaction.GetActions(transactions);
         }
      }

      #endregion </Batch>
   }
}
