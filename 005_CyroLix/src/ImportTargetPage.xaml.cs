/*
 * Builds a menu of import actions for a single file given by path and runs the chosen action. The
 * first time the page appears, the view model's load command calls HandleAction, which adds list
 * items according to the file's extension, plus one item that sends the file. Selecting an item
 * runs its Action. Imports go through dependency services or SQLite transactions, and each outcome
 * is shown in an alert.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using CyroLix.ViewModel;
using FenroRa;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImportTargetPage : ContentPage
	{
		/// <summary>
		/// Holds the Items list that the page binds to; its LoadItemsCommand is replaced with
		/// HandleAction below.
		/// </summary>
		private readonly ItemsViewModel viewModel;
		private readonly string path;
		public ImportTargetPage (string path)
		{
			InitializeComponent ();
			viewModel = new ItemsViewModel ();
			viewModel.Title = "选择操作";
			// OnAppearing executes this command, so HandleAction is what fills the list.
			viewModel.LoadItemsCommand = new Command (HandleAction);
			this.path = path;
			BindingContext = viewModel;
		}
		void Share_Clicked(Object sender, EventArgs e)
		{
			DependencyService.Get<IOutputFile>().output(path);
		}
		/// <summary>
		/// Formats 1 to 4 differ only in the two separators given to CikuTranformer, the
		/// setPYInFront flag and, for Format4, the "()" passed to shoulbeReplace. Each then hands
		/// the transformer to excuteImporter.
		/// </summary>
		void Format1Import(){
			CikuTranformer tranformer = new CikuTranformer (" ", "'");
			tranformer.setPYInFront (true);
			excuteImporter (tranformer);
		}
		void Format2Import(){
			CikuTranformer tranformer = new CikuTranformer (" ", "'");
			tranformer.setPYInFront (false);
			excuteImporter (tranformer);
		}
		void Format3Import(){
            CikuTranformer tranformer = new CikuTranformer(" ", "|");
			tranformer.setPYInFront (false);
			excuteImporter (tranformer);
		}
		void Format4Import(){
			CikuTranformer tranformer = new CikuTranformer (" ", "|");
			tranformer.shoulbeReplace ("()");
			tranformer.setPYInFront (false);
			excuteImporter (tranformer);
		}
		/// <summary>
		/// Format5 uses tab and space separators with setIndex(0, 2) and never calls setPYInFront.
		/// </summary>
		void Format5Import(){
			CikuTranformer tranformer = new CikuTranformer ("\t", " ");
			tranformer.setIndex (0, 2);
			excuteImporter (tranformer);
		}
		void ToCiku_Clicked()
		{
			try {
				var str = DependencyService.Get<IDataBaseSwapPath> ().getPath ();
				// Passing true overwrites any file already at the swap path; the counter key is
				// incremented only after the copy succeeds.
				File.Copy (path, str, true);
				AppSet.Instance.plusOne ("CIKU_CHANGE_COUNT");
				DisplayAlert("通知", "词库已导入。", "确定");
			} catch (Exception e) {
				ErrorReporter.Report(e);
			}
		}
		/// <summary>
		/// StringToMatrix serves only as validation and its result is discarded. The layout is
		/// saved only if that call does not throw. A KeyGenerateException shows its message to the
		/// user, and other exceptions are reported. Returns true only on success.
		/// </summary>
		bool toKeyBoard(string value){
			try {
				CostumKeyFactory.StringToMatrix (value);
				AppSet.Instance.save ("CURRENT_BJ", value);
                AppSet.Instance.plusOne("BJ_CHANGE_COUNT");
				DisplayAlert("通知","键盘布局已导入。", "确定");
				return true;
			} catch (KeyGenerateException e) {
				DisplayAlert("通知", "键盘布局导入失败，" + e.Message, "确定");
			} catch (Exception e) {
                ErrorReporter.Report(e);
			}
			return false;
		}
		/// <summary>
		/// Skips empty lines and inserts every other line into the table for T inside one
		/// transaction, committed after the loop.
		/// </summary>
		void importToKeyBoard<T>() where T: IWordStructureExchangeble,IContentInfomarion,new(){
			var str = File.ReadAllText (path);
			var lines = str.Split ('\n');
			var contentTrain = new ContentSQLiteLayer<T> ();
			BraraNoConnetionFactory.MainDataBase.BeginTransaction ();
			foreach (var i in lines) {
				if (i.Length > 0) {
					contentTrain.insert (i);
				}
			}
			BraraNoConnetionFactory.MainDataBase.Commit ();
			DisplayAlert ("通知", "文件已经导入完毕；", "确定");
		}
		void importToFastContent(){
			var str = File.ReadAllText (path);
			var lines = str.Split ('\n');
			var contentTrain = new ContentSQLiteLayer<FastContent> ();
			// Only lines whose text before the first "=>" is lowercase a-z are inserted. For
			// example, "abc=>hello" is kept, while "Ab=>x" and "12=>x" are skipped. A line without
			// "=>" is tested whole, so a bare "abc" also passes.
			var r = new Regex ("^[a-z]+$");
			BraraNoConnetionFactory.MainDataBase.BeginTransaction ();
			foreach (var i in lines) {
				if (i.Length > 0) {
					var tri = Regex.Split (i, "=>");
					if (r.Match (tri [0]).Success) {
						contentTrain.insert (i);
					}
				}
			}
			BraraNoConnetionFactory.MainDataBase.Commit ();
			DisplayAlert ("通知", "文件已经导入完毕,所有代码不为英文字母的条目已被自动忽略。", "确定");
		}
		/// <summary>
		/// The callback receives progress values. Values up to 1 only move the bar; a value above 1
		/// signals completion, which shows the alert and hides the bar.
		/// </summary>
		void excuteImporter(CikuTranformer tranformer){
			var lines = DependencyService.Get<IImportFilesDirectoryPath> ().readAllLine (path);
			var cikuO = DependencyService.Get<ICikuOperater> ();
			progressbar.IsVisible = true;
			cikuO.importToCiku (tranformer,lines, (value) => {
				progressbar.Progress = value;
				if(value>1) {
					DisplayAlert ("通知", "词条文件已经导入完毕；", "确定");
					progressbar.IsVisible = false;
				}
			});
		}
		async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
		{
			try
			{
				var item = args.SelectedItem as Model.Item;
				// Clearing the selection lets the same item be tapped again. It also raises this
				// handler once more with a null item, which the null check ignores.
				ItemsListView.SelectedItem = null;
				if (item == null)
					return;
				item.Action?.Invoke();
			}
			catch(Exception e)
			{
                ErrorReporter.Report(e);
			}
		}
		void HandleAction(object obj)
		{
			// Suffix checks are ordinal and case-sensitive, so a name ending in ".DB" matches none
			// of them.
			bool isDB = path.EndsWith (".db", StringComparison.Ordinal);
			bool isCT = path.EndsWith (".ct", StringComparison.Ordinal);
			bool isFydk = path.EndsWith (".fydk", StringComparison.Ordinal);
			bool isBj = path.EndsWith (".bj", StringComparison.Ordinal);
			bool isTxt = path.EndsWith (".txt", StringComparison.Ordinal);
			if (!(isDB||isBj)) {
				viewModel.Items.Add (new Model.Item () {
					Text = "预览内容",
					Action = async () => {
						var di = File.OpenText (path);
						var sb = new System.Text.StringBuilder ();
						string line;
						// Length is checked before each append, so the last line read can push the
						// preview past 2000 characters.
						while ((line = di.ReadLine ()) != null && sb.Length < 2000) {
							sb.Append (line).Append ('\n');
						}
						di.Close ();
						await Navigation.PushAsync (new ShowContentPage (sb.ToString ()));
					}
				});
			}
			if (isDB) {
				viewModel.Items.Add (new Model.Item () {
					Text = "导入到词库",
					Action = ToCiku_Clicked
				});
			}
			if (isBj) {
				viewModel.Items.Add (new Model.Item () {
					Text = "编辑内容",
					Action = async () => {
						var sr = File.OpenText (path);
						var editContentPage = new EditContentPage (sr.ReadToEnd ());
						// The edited text is written back to the file whether or not the keyboard
						// import succeeded.
						editContentPage.OnSave = (s) => {
							bool suc = toKeyBoard (s);
							var sw = new StreamWriter (path, false);
							sw.Write (s); sw.Flush (); sw.Close ();
						};
						sr.Close ();
						await Navigation.PushAsync (editContentPage);
					}
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "导入到键盘布局",
					Action = async () => {
						try{
							// OpenOrCreate creates an empty file if none exists, and
							// FileShare.None locks the file while it is read.
							var sr=new StreamReader(new FileStream (path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
							var fileContent=sr.ReadToEnd();
							sr.Close();
							toKeyBoard(fileContent);
						}catch(Exception e){
                        ErrorReporter.Report(e);
						}
					}
				});
			}
			if (isFydk) {
				viewModel.Items.Add (new Model.Item () {
					Text = "导入到符号键盘",
					Action = importToKeyBoard<SingleSymbol>
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "导入到颜文字键盘",
					Action = importToKeyBoard<Emotion>
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "导入到常用短语键盘",
					Action = importToKeyBoard<CommonContent>
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "导入到快捷文本",
					Action = importToFastContent
				});
			}
			if (isCT || isTxt) {
				viewModel.Items.Add (new Model.Item () {
					Text = "格式1：'pin'yin 拼音",
					Action = Format1Import
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "格式2：拼音 'pin'yin",
					Action = Format2Import
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "格式3：拼音 pin|yin 123",
					Action = Format3Import
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "格式4：拼音(pin|yin)123",
					Action = Format4Import
				});
				viewModel.Items.Add (new Model.Item () {
					Text = "格式5：拼音    123 pin yin",
					Action = Format5Import
				});
			}
			viewModel.Items.Add (new Model.Item () {
				Text = "发送该文件",
				Action = () => {
					DependencyService.Get<IOutputFile>().output(path);
				}
			});

		}
		protected override void OnAppearing()
		{

			// Filling the list only while it is empty stops repeated appearances from adding
			// duplicate items.
			if (viewModel.Items.Count == 0)
				viewModel.LoadItemsCommand.Execute(null);
		}
	}
}
