/*
 * Holds one user's chosen report parameters as string items, read from table CIMSUserProfile by
 * Load and written back by Save. Lookups ignore case because every name is upper-cased by Key.
 * Typed properties go through GetItem and SetItem by way of small parse and format helpers, and a
 * missing or unparsable value falls back to a default. SetItem records each changed key and raises
 * ItemChanged, so Save rewrites only those items, each by a delete and an insert inside one
 * transaction. A profile made with an empty user id never saves, and its AccountLength skips the
 * database lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using IBM.TUAM.Data;

namespace IBM.TUAM.Web
{
    /// <summary>
    /// The parameter values a user last chose, by name (case-insensitive), kept in table CIMSUserProfile.
    /// </summary>
    public class UserProfile
    {
        /// <summary>
        /// Handles a change of an item; key is the item name in upper case.
        /// </summary>
        public delegate void ItemChangedHandler(string key);

        /// <summary>
        /// Raised when an item's value changes.
        /// </summary>
        public event ItemChangedHandler ItemChanged;

        /// <summary>
        /// Empty for an anonymous profile. Save and AccountLength read its Length, so a null id
        /// would throw there.
        /// </summary>
        private readonly string userId;
        /// <summary>
        /// Returned by AccountCodeStructure when no structure item is set.
        /// </summary>
        private readonly string defaultAccountStructure;
        /// <summary>
        /// Keys are always upper-cased by Key. Values are never null: SetItem turns null into an
        /// empty string, and Load stores ToString results.
        /// </summary>
        private readonly Dictionary<string, string> items = new Dictionary<string, string>();
        /// <summary>
        /// Upper-cased keys set since the last Load or Save. Save writes only these and then clears
        /// the set.
        /// </summary>
        private readonly HashSet<string> changedItems = new HashSet<string>();

        internal UserProfile(string userId, string defaultAccountStructure)
        {
            this.userId = userId;
            this.defaultAccountStructure = defaultAccountStructure;
        }

        /// <summary>
        /// Reads the user's items from the database.
        /// </summary>
        internal void Load()
        {
            DbHelper db = new DbHelper();
            // Reads every row of this user; with an empty id, the query simply matches rows stored
            // under an empty id.
            DataTable table = db.ExecuteDataTable("SELECT ItemName, ItemValue FROM CIMSUserProfile WHERE UserID = @userid",
                new[] { db.CreateParameter("userid", DbType.String, userId) });
            foreach (DataRow row in table.Rows)
            {
                // Names differing only in case collapse to one key, and the last row read wins. A
                // NULL ItemValue becomes an empty string through DBNull's ToString.
                items[Key(row[0].ToString())] = row[1].ToString();
            }
            // Loaded values count as saved, so a Save right after Load writes nothing until an
            // item is set.
            changedItems.Clear();
        }

        /// <summary>
        /// Writes the changed items to the database.
        /// </summary>
        public void Save()
        {
            // An anonymous profile never writes; its changes live only in memory for the session.
            if (userId.Length == 0 || changedItems.Count == 0)
            {
                return;
            }
            DbHelper db = new DbHelper();
            using (DbConnection connection = db.Connection)
            {
                connection.Open();
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    foreach (string key in changedItems)
                    {
                        // A delete and then an insert, rather than an update, so an item with no
                        // row yet is created. The delete compares UPPER(ItemName) with the
                        // upper-cased key, so a row stored under any case of the name is replaced.
                        db.ExecuteNonQuery(connection, transaction, "DELETE FROM CIMSUserProfile WHERE UserID = @userid AND UPPER(ItemName) = @name", new[]
                        {
                            db.CreateParameter("userid", DbType.String, userId),
                            db.CreateParameter("name", DbType.String, key)
                        });
                        // The name is written upper-cased: setting "DateStart" stores ItemName
                        // "DATESTART".
                        db.ExecuteNonQuery(connection, transaction, "INSERT INTO CIMSUserProfile (UserID, ItemName, ItemValue) VALUES (@userid, @name, @value)", new[]
                        {
                            db.CreateParameter("userid", DbType.String, userId),
                            db.CreateParameter("name", DbType.String, key),
                            db.CreateParameter("value", DbType.String, items[key])
                        });
                    }
                    // All items commit together. If a command throws, the transaction is disposed
                    // without a commit and changedItems keeps its keys, so a later Save writes
                    // them again.
                    transaction.Commit();
                }
            }
            // Cleared only after a successful commit.
            changedItems.Clear();
        }

        /// <summary>
        /// The value of an item; "" when it has none.
        /// </summary>
        public string GetItem(string name)
        {
            string value;
            // A missing item and an item set to "" read the same, so callers can't tell unset from
            // empty.
            return items.TryGetValue(Key(name), out value) ? value : string.Empty;
        }

        /// <summary>
        /// Sets the value of an item; raises ItemChanged when the value changes.
        /// </summary>
        public void SetItem(string name, string value)
        {
            string key = Key(name);
            // Null is stored as "". An item never set still counts as changed when set to "",
            // because the equality check needs an existing entry.
            value = value ?? string.Empty;
            string oldValue;
            // An unchanged value marks nothing and raises no event. The comparison is ordinal, so
            // a change of case does count as a change.
            if (items.TryGetValue(key, out oldValue) && oldValue == value)
            {
                return;
            }
            items[key] = value;
            changedItems.Add(key);
            // Copied to a local so that a handler removed between the check and the call can't
            // cause a null call.
            ItemChangedHandler handler = ItemChanged;
            if (handler != null)
            {
                handler(key);
            }
        }

        /// <summary>
        /// Drops the handlers of an earlier request (whose controls are gone).
        /// </summary>
        internal void ClearItemChangedHandlers()
        {
            ItemChanged = null;
        }

        private static string Key(string name)
        {
            // Invariant upper-casing keeps keys the same in every culture. A null name throws
            // here, so every get and set needs a non-null name.
            return name.ToUpperInvariant();
        }

        private int GetInt(string name, int defaultValue)
        {
            int value;
            // Invariant parsing: "12" gives 12, while "", "12.5" or "abc" give defaultValue.
            return int.TryParse(GetItem(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private void SetInt(string name, int value)
        {
            SetItem(name, value.ToString(CultureInfo.InvariantCulture));
        }

        private bool GetBool(string name)
        {
            bool value;
            // bool.TryParse accepts "true" and "false" in any case. Anything else, including an
            // unset item, reads as false.
            return bool.TryParse(GetItem(name), out value) && value;
        }

        private void SetBool(string name, bool value)
        {
            SetItem(name, value ? "true" : "false");
        }

        private DateTime GetDate(string name, DateTime defaultValue)
        {
            DateTime value;
            // Only the exact yyyy-MM-dd form parses. A value with a time of day or another field
            // order falls back to defaultValue.
            return DateTime.TryParseExact(GetItem(name), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : defaultValue;
        }

        private void SetDate(string name, DateTime value)
        {
            // The time of day is dropped, so a read gives back midnight of that day.
            SetItem(name, value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        private List<string> GetList(string name)
        {
            // Splits on commas and drops empty parts: "a,,b" gives ["a","b"], and an unset item
            // gives an empty list. A value that itself contains a comma comes back as two entries.
            return new List<string>(GetItem(name).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private void SetList(string name, List<string> value)
        {
            // A null list is stored as "", which reads back as an empty list.
            SetItem(name, (value == null) ? string.Empty : string.Join(",", value));
        }

        /// <summary>
        /// The account code structure; the user's default structure when none was chosen.
        /// </summary>
        public string AccountCodeStructure
        {
            get
            {
                string value = GetItem("AccountCodeStructure");
                // An empty stored value, whether unset or set to "", yields the group's default
                // structure.
                return (value.Length > 0) ? value : defaultAccountStructure;
            }
            set { SetItem("AccountCodeStructure", value); }
        }

        /// <summary>
        /// The account code length; when not set, the length of the InvoiceLevel'th level of the account code structure.
        /// </summary>
        public int AccountLength
        {
            get
            {
                int value = GetInt("AccountLength", 0);
                // A stored positive length wins. An anonymous profile returns the stored value as
                // is, which is 0 when unset, without querying.
                if (value > 0 || userId.Length == 0)
                {
                    return value;
                }
                DbHelper db = new DbHelper();
                // Rows are ordered by AccountLevel, so row index level - 1 holds the length of
                // that level.
                DataTable table = db.ExecuteDataTable("SELECT AccountLength FROM CIMSConfigAccountLevel WHERE AccountStructureName = @name ORDER BY AccountLevel",
                    new[] { db.CreateParameter("name", DbType.String, AccountCodeStructure) });
                if (table.Rows.Count == 0)
                {
                    return 0;
                }
                // Clamps the level into the rows found: InvoiceLevel 0 uses level 1, and
                // InvoiceLevel 5 with three levels uses the third row.
                int level = Math.Min(Math.Max(InvoiceLevel, 1), table.Rows.Count);
                return Convert.ToInt32(table.Rows[level - 1][0]);
            }
            set { SetInt("AccountLength", value); }
        }

        public string AccountCodeStart
        {
            get { return GetItem("AccountCodeStart"); }
            set { SetItem("AccountCodeStart", value); }
        }

        public string AccountCodeEnd
        {
            get { return GetItem("AccountCodeEnd"); }
            set { SetItem("AccountCodeEnd", value); }
        }

        /// <summary>
        /// The account level of invoices; 1 when not set.
        /// </summary>
        public int InvoiceLevel
        {
            get { return GetInt("InvoiceLevel", 1); }
            set { SetInt("InvoiceLevel", value); }
        }

        public string InvoiceNumber
        {
            get { return GetItem("InvoiceNumber"); }
            set { SetItem("InvoiceNumber", value); }
        }

        public string DateKeyword
        {
            get { return GetItem("DateKeyword"); }
            set { SetItem("DateKeyword", value); }
        }

        /// <summary>
        /// Start of the date range; the first of the current month when not set.
        /// </summary>
        public DateTime DateStart
        {
            // The default is computed on each read from today's date and is not stored, so it
            // moves with the clock until a value is set.
            get { return GetDate("DateStart", new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)); }
            set { SetDate("DateStart", value); }
        }

        /// <summary>
        /// End of the date range; today when not set.
        /// </summary>
        public DateTime DateEnd
        {
            get { return GetDate("DateEnd", DateTime.Today); }
            set { SetDate("DateEnd", value); }
        }

        public bool DateDrillDown
        {
            get { return GetBool("DateDrillDown"); }
            set { SetBool("DateDrillDown", value); }
        }

        /// <summary>
        /// Year; the current year when not set.
        /// </summary>
        public int Year
        {
            // Like the date defaults, this falls back to the current year on each read until a
            // year is stored.
            get { return GetInt("Year", DateTime.Today.Year); }
            set { SetInt("Year", value); }
        }

        /// <summary>
        /// Period; the current month when not set.
        /// </summary>
        public int Period
        {
            get { return GetInt("Period", DateTime.Today.Month); }
            set { SetInt("Period", value); }
        }

        /// <summary>
        /// Month; the current month when not set.
        /// </summary>
        public int Month
        {
            get { return GetInt("Month", DateTime.Today.Month); }
            set { SetInt("Month", value); }
        }

        public int VarianceCompare
        {
            get { return GetInt("VarianceCompare", 0); }
            set { SetInt("VarianceCompare", value); }
        }

        public string StartValue
        {
            get { return GetItem("StartValue"); }
            set { SetItem("StartValue", value); }
        }

        public string EndValue
        {
            get { return GetItem("EndValue"); }
            set { SetItem("EndValue", value); }
        }

        public string TransIDStart
        {
            get { return GetItem("TransIDStart"); }
            set { SetItem("TransIDStart", value); }
        }

        public string TransIDEnd
        {
            get { return GetItem("TransIDEnd"); }
            set { SetItem("TransIDEnd", value); }
        }

        public string TransactionType
        {
            get { return GetItem("TransactionType"); }
            set { SetItem("TransactionType", value); }
        }

        public string Graph
        {
            get { return GetItem("Graph"); }
            set { SetItem("Graph", value); }
        }

        public int TopN
        {
            get { return GetInt("TopN", 0); }
            set { SetInt("TopN", value); }
        }

        public int RateGroup
        {
            get { return GetInt("RateGroup", 0); }
            set { SetInt("RateGroup", value); }
        }

        public string RateCode1
        {
            get { return GetItem("RateCode1"); }
            set { SetItem("RateCode1", value); }
        }

        public string RateCode2
        {
            get { return GetItem("RateCode2"); }
            set { SetItem("RateCode2", value); }
        }

        public string RateCode3
        {
            get { return GetItem("RateCode3"); }
            set { SetItem("RateCode3", value); }
        }

        public string RateCode4
        {
            get { return GetItem("RateCode4"); }
            set { SetItem("RateCode4", value); }
        }

        public string RateCode5
        {
            get { return GetItem("RateCode5"); }
            set { SetItem("RateCode5", value); }
        }

        public string IdentifierNumber
        {
            get { return GetItem("IdentifierNumber"); }
            set { SetItem("IdentifierNumber", value); }
        }

        public string Ident1
        {
            get { return GetItem("Ident1"); }
            set { SetItem("Ident1", value); }
        }

        public string Ident2
        {
            get { return GetItem("Ident2"); }
            set { SetItem("Ident2", value); }
        }

        public string Ident3
        {
            get { return GetItem("Ident3"); }
            set { SetItem("Ident3", value); }
        }

        public string Ident4
        {
            get { return GetItem("Ident4"); }
            set { SetItem("Ident4", value); }
        }

        public string Ident5
        {
            get { return GetItem("Ident5"); }
            set { SetItem("Ident5", value); }
        }

        public bool HidePublishGlobal
        {
            get { return GetBool("HidePublishGlobal"); }
            set { SetBool("HidePublishGlobal", value); }
        }

        public bool HidePublishGroup
        {
            get { return GetBool("HidePublishGroup"); }
            set { SetBool("HidePublishGroup", value); }
        }

        public bool HidePublishUser
        {
            get { return GetBool("HidePublishUser"); }
            set { SetBool("HidePublishUser", value); }
        }

        public bool HidePublishAccount
        {
            get { return GetBool("HidePublishAccount"); }
            set { SetBool("HidePublishAccount", value); }
        }

        /// <summary>
        /// Values of the expanded nodes of the report tree.
        /// </summary>
        public List<string> ReportExpandedNodes
        {
            // Each get builds a new list. Changing that list changes nothing until it is assigned
            // back through the setter.
            get { return GetList("ReportExpandedNodes"); }
            set { SetList("ReportExpandedNodes", value); }
        }

        /// <summary>
        /// Values of the expanded nodes of the spreadsheet tree.
        /// </summary>
        public List<string> SpreedsheetExpandedNodes
        {
            get { return GetList("SpreedsheetExpandedNodes"); }
            // Existing rows are found by this exact item name (case aside), so changing the string
            // would hide values already stored.
            set { SetList("SpreedsheetExpandedNodes", value); }
        }
    }
}
