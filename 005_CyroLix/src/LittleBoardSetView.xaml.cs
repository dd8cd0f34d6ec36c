/*
 * Shows a two-by-three grid of entries tied to one stored setting. setBoardSetKey loads the matrix
 * for a key, saving the given default first when nothing is stored, and fills the entries. After
 * that, each edit rewrites the whole matrix under that key, but only once no cell is blank.
 */
using FenroRa;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class LittleBoardSetView : ContentView
    {
        const int ROW = 2;
        const int COLUM = 3;
        String Key;
        public LittleBoardSetView()
        {
            InitializeComponent();
            for (int i = 0; i < ROW; i++)
            {
                for (int j = 0; j < COLUM; j++)
                {
                    Entry t = new Entry();
                    Grid.SetRow(t, i);
                    Grid.SetColumn(t, j);
                    // The middle cell of the second row is read-only, but saving still counts it,
                    // so its text has to come from setBoardSetKey.
                    if (i == 1 && j == 1)
                    {
                        t.IsEnabled = false;
                    }
                    t.TextChanged += (sender, e) => { saveChange(sender as Entry); };
                    grid.Children.Add(t);
                }
            }
        }

        private void saveChange(Entry entry)
        {
            string[][] matrix = new string[ROW][];
            for (int i = 0; i < matrix.Length; i++)
            {
                matrix[i] = new string[COLUM];
            }
            foreach (View v in grid.Children)
            {
                int i = Grid.GetRow(v);
                int j = Grid.GetColumn(v);
                matrix[i][j] = (v as Entry).Text == null ? "" : (v as Entry).Text;
                // Any empty or whitespace-only cell stops the save, so a half-typed grid never
                // overwrites the stored string. For example, clearing one cell leaves the old
                // value in place.
                if (matrix[i][j].Trim().Equals(""))
                {
                    return;
                }
            }
            DependencyService.Get<IAppSet>().save(Key, new LittleBoardSet().matrixToString(matrix));
        }
        public void setBoardSetKey(String key, String[][] matrix)
        {//read from on key
            IAppSet set = DependencyService.Get<IAppSet>();
            // Key must be set before the entries are filled, because each Text assignment below
            // raises TextChanged and saveChange writes under Key.
            Key = key;
            String str = set.getStr(key);
            String[][] mapping;
            // With nothing stored, the passed matrix becomes the default and is saved at once, so
            // later reads find it.
            if (str == null || str.Equals(""))
            {
                mapping = matrix;
                String value = new LittleBoardSet().matrixToString(matrix);
                set.save(key, value);
            }
            else
            {
                mapping = new LittleBoardSet().stringToMatrix(str);
            }
            //show in entry
            foreach (View v in grid.Children)
            {
                // The mapping needs at least two rows of three values, because each entry reads it
                // by its own grid row and column.
                int i = Grid.GetRow(v);
                int j = Grid.GetColumn(v);
                (v as Entry).Text = mapping[i][j];
            }
        }
    }
}
