/*
 * Persists a child record that links a report column to a master column: it stores the master's
 * integer ID and two column-name strings, each mapped to a database field, and every setter marks
 * the object modified. MasterPicker turns the stored ID into a ReportColumnDefinition on first
 * read, through that class's cached Get. Changing MasterPickerID drops the loaded object, so the
 * next read fetches the column for the new ID. SetParent narrows the base parent link to a
 * ReportColumnDefinition, which matches how ReportColumnDefinition.Dependancys claims the
 * collection holding these records.
 */
namespace Ease.SearchTools.Objects {
    using System;
    using Ease.Core;
    using Ease.Core.Framework;
    
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// This is a BusinessObject-derived class.
    /// </summary>
    /// -----------------------------------------------------------------------------
    [Serializable(), DBTable("PickerDependancy", new string[]{"PickerDependancyID"})]
    public class PickerDependancy : ChildBusinessObject {
        
        //
        // Note: all methods of BusinessObject can be used here as well
        //
        
        public PickerDependancy()  {
            // A new record starts with master ID 0 and empty column names rather than null
            // strings.
            _MasterPickerID = 0;
            _MasterPickerColumn = "";
            _ChildPickerColumn = "";
        }
        
        #region Business properties
  
        private int _MasterPickerID;
        
        [DBField("MasterPickerID", true)]
        public int MasterPickerID {
            get {
                return _MasterPickerID;
            }
            set {
                _MasterPickerID = value;
                // Clearing the loaded master forces MasterPicker to reload for the new ID instead
                // of returning the previous column.
                _MasterPicker = null;
                this.SetObjectStateModified();
            }
        }
        
        private ReportColumnDefinition _MasterPicker;
        
        public ReportColumnDefinition MasterPicker  {
            get {
                // The lookup also runs when the ID is 0. If Get returns null, the field stays null
                // and the lookup is tried again on the next read.
                if (_MasterPicker == null)  {
                    _MasterPicker = new ReportColumnDefinition();
                    _MasterPicker = _MasterPicker.Get(ID.FromInteger(_MasterPickerID));
                }
                return _MasterPicker;
            }
        }
        
        private string _MasterPickerColumn;
        [DBField("MasterPickerColumn", true)]
        public string MasterPickerColumn {
            get {
                return _MasterPickerColumn;
            }
            set {
                _MasterPickerColumn = value;
                this.SetObjectStateModified();
            }
        }
    
        private string _ChildPickerColumn;
        [DBField("ChildPickerColumn", true)]
        public string ChildPickerColumn {
            get {
                return _ChildPickerColumn;
            }
            set {
                _ChildPickerColumn = value;
                this.SetObjectStateModified();
            }
        }
        
        public void SetParent(ReportColumnDefinition searchColumn)  {
            this.SetParent((BusinessObject) searchColumn);
        }
        
        #endregion


        #region Private methods
        // One cache per type, held in a static field and shared by every instance.
        private static Cache _cache = new Cache(typeof(PickerDependancy));
        #endregion
    }
}
