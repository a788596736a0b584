// Replacement for the ObjectListView control library (not served here), written from the program's calls only:
// a WinForms ListView whose rows are model objects, each column showing the model property named by its
// AspectName. The designer properties that have no meaning here are kept and ignored; VirtualMode never makes
// the list virtual.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A list view showing model objects.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        /// <summary>
        /// How columns are chosen from the header's context menu.
        /// </summary>
        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        readonly List<object> objects = new List<object>();

        /// <summary>
        /// Every column, shown or not.
        /// </summary>
        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        /// <summary>
        /// The name of the models' bool property that the row's check box shows and sets.
        /// </summary>
        public string CheckedAspectName { get; set; }

        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }

        /// <summary>
        /// Kept for the designer; the list is never virtual.
        /// </summary>
        public new bool VirtualMode { get; set; }

        /// <summary>
        /// The models, in list order.
        /// </summary>
        public IEnumerable Objects
        {
            get { return objects.ToArray(); }
        }

        /// <summary>
        /// The first selected row, or null; setting it selects only that row.
        /// </summary>
        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] as OLVListItem : null; }
            set
            {
                SelectedItems.Clear();
                if (value != null)
                {
                    value.Selected = true;
                }
            }
        }

        /// <summary>
        /// The index of the first selected row, or -1.
        /// </summary>
        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set { SelectedItem = value >= 0 && value < Items.Count ? (OLVListItem)Items[value] : null; }
        }

        /// <summary>
        /// The model of the selected row, or null.
        /// </summary>
        public object SelectedObject
        {
            get { return SelectedItem == null ? null : SelectedItem.RowObject; }
        }

        /// <summary>
        /// Adds rows for the models.
        /// </summary>
        public void AddObjects(ICollection models)
        {
            if (models != null)
            {
                foreach (object model in models)
                {
                    AddObject(model);
                }
            }
        }

        /// <summary>
        /// Adds a row for the model.
        /// </summary>
        public void AddObject(object model)
        {
            OnUiThread(() =>
            {
                objects.Add(model);
                OLVListItem item = new OLVListItem(model);
                Fill(item);
                Items.Add(item);
            });
        }

        /// <summary>
        /// Shows the model's current values again.
        /// </summary>
        public void RefreshObject(object model)
        {
            OnUiThread(() =>
            {
                foreach (OLVListItem item in Items.OfType<OLVListItem>().Where(i => i.RowObject == model))
                {
                    Fill(item);
                }
            });
        }

        /// <summary>
        /// Removes every row.
        /// </summary>
        public void ClearObjects()
        {
            OnUiThread(() =>
            {
                objects.Clear();
                Items.Clear();
            });
        }

        /// <summary>
        /// Clears the check box of each model's row.
        /// </summary>
        public void UncheckObjects(IEnumerable models)
        {
            foreach (object model in models)
            {
                foreach (OLVListItem item in Items.OfType<OLVListItem>().Where(i => i.RowObject == model))
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// How many rows the list shows.
        /// </summary>
        public int GetItemCount()
        {
            return Items.Count;
        }

        /// <summary>
        /// The collection's elements as an ArrayList.
        /// </summary>
        public static ArrayList EnumerableToArray(IEnumerable collection, bool alwaysCreate)
        {
            return new ArrayList(collection.Cast<object>().ToArray());
        }

        /// <summary>
        /// Stores a changed check box in the model's CheckedAspectName property, then raises ItemChecked.
        /// </summary>
        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            OLVListItem item = e.Item as OLVListItem;
            if (item != null && !string.IsNullOrEmpty(CheckedAspectName))
            {
                var property = item.RowObject.GetType().GetProperty(CheckedAspectName);
                if (property != null && property.CanWrite && (bool)property.GetValue(item.RowObject, null) != item.Checked)
                {
                    property.SetValue(item.RowObject, item.Checked, null);
                }
            }
            base.OnItemChecked(e);
        }

        /// <summary>
        /// Designer initialisation start; nothing to do.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Designer initialisation end; nothing to do.
        /// </summary>
        public void EndInit()
        {
        }

        void Fill(OLVListItem item)
        {
            var columns = Columns.OfType<OLVColumn>().ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                string text = columns[i].GetAspect(item.RowObject);
                if (i == 0)
                {
                    item.Text = text;
                }
                else if (i < item.SubItems.Count)
                {
                    item.SubItems[i].Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
            if (!string.IsNullOrEmpty(CheckedAspectName))
            {
                var property = item.RowObject.GetType().GetProperty(CheckedAspectName);
                bool check = property != null && (bool)property.GetValue(item.RowObject, null);
                if (item.Checked != check)
                {
                    item.Checked = check;
                }
            }
        }

        void OnUiThread(Action action)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }
    }

    /// <summary>
    /// An ObjectListView for large lists; here the same list.
    /// </summary>
    public class FastObjectListView : ObjectListView
    {
    }

    /// <summary>
    /// A column showing one property of the models.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        /// <summary>
        /// The name of the model property or field the column shows.
        /// </summary>
        public string AspectName { get; set; }

        public Rectangle? CellPadding { get; set; }
        public bool FillsFreeSpace { get; set; }
        public bool Groupable { get; set; }
        public Color HeaderForeColor { get; set; }

        /// <summary>
        /// The model's AspectName value as text, "" when it is missing or null.
        /// </summary>
        internal string GetAspect(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            var property = model.GetType().GetProperty(AspectName);
            object value = property != null ? property.GetValue(model, null) : model.GetType().GetField(AspectName)?.GetValue(model);
            return value == null ? "" : value.ToString();
        }
    }

    /// <summary>
    /// A row of an ObjectListView.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        /// <summary>
        /// Creates the row of a model.
        /// </summary>
        public OLVListItem(object model)
        {
            RowObject = model;
        }

        /// <summary>
        /// The model the row shows.
        /// </summary>
        public object RowObject { get; }
    }
}
