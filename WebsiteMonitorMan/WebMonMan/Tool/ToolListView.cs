/*
 * Wraps a WinForms ListView shown as a details grid. The constructor clears it, CreateColumn
 * builds the headers behind a blank leading column, and CreateItem fills the rows so that each
 * string lands one column to the right. The selection handler recolours rows and copies the chosen
 * row's texts into ValueData. CreateColumn should run before CreateItem so the headers line up
 * with the subitems. The handler only works once it is attached to the list's SelectedIndexChanged
 * event.
 */
using Models.ViewModels;

namespace WebMonMan.Tool
{
    public class ToolListView
    {
        private ListView listView;
        /// <summary>
        /// Null until a row is selected. Index 0 is the row's empty first cell, so the data starts
        /// at index 1.
        /// </summary>
        public List<string> ValueData { get; private set; }
        private readonly int firstColumnWidth = 20;

        public ToolListView(ListView listView)
        {
            this.listView = listView;

            listView.Items.Clear();
            listView.Columns.Clear();
            listView.View = View.Details;

            listView.GridLines = true;

            listView.FullRowSelect = true;
        }

        /// <summary>
        /// 建立欄位名稱
        /// </summary>
        /// <param name="models"></param>
        public void CreateColumn(List<ListViewColumnVM> models)
        {
            listView.BeginUpdate();

            listView.Columns.Clear();

            // This narrow untitled column holds each row's empty Text. For two models the list
            // gets three columns, and the models' names sit in columns 1 and 2.
            listView.Columns.Add("", firstColumnWidth);

            foreach (ListViewColumnVM item in models)
            {
                listView.Columns.Add(item.Name, item.Width);
            }

            listView.EndUpdate();
        }

        /// <summary>
        /// 建立項目資料
        /// </summary>
        /// <param name="itemDatas"></param>
        public void CreateItem(List<string[]> itemDatas)
        {
            // Repainting is suspended so adding many rows does not redraw the list once per row.
            listView.BeginUpdate();
            listView.Items.Clear();
            //建立Item
            for (int i = 0; i < itemDatas.Count; i++)
            {
                // The empty Text fills the blank first column, so element j of each array shows in
                // column j+1.
                ListViewItem itm = new ListViewItem()
                {
                    Text = "",
                };
                //建立每一Item的SubItem
                for (int j = 0; j < itemDatas[i].Length; j++)
                {
                    ListViewItem.ListViewSubItem sub = new ListViewItem.ListViewSubItem()
                    {
                        Text = itemDatas[i][j]
                    };

                    itm.SubItems.Add(sub);
                }

                listView.Items.Add(itm);
            }

            listView.EndUpdate();
        }

        /// <summary>
        /// ListView是否有被選取項目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender must be a ListView; any other sender makes the cast yield null and the
            // loop throw.
            foreach (ListViewItem itm in (sender as ListView).Items)
            {
                if (itm.Selected)
                {
                    itm.ForeColor = Color.White;
                    itm.BackColor = Color.Blue;
                    // Image 0 of the list's attached image list marks the selection; -1 in the
                    // other branch removes it.
                    itm.ImageIndex = 0;

                    // A new list is built for each selected row, so with several rows selected
                    // only the last one in list order is kept.
                    ValueData = new List<string>();
                    foreach (ListViewItem.ListViewSubItem item in itm.SubItems)
                    {
                        ValueData.Add(item.Text);
                    }
                }
                else
                {
                    itm.ForeColor = Color.Black;
                    itm.BackColor = Color.White;
                    itm.ImageIndex = -1;
                }
            }
        }


    }
}
