/*
 * Editor for one theme file. It builds an edit row for every color item and picture item, shows a
 * preview board, and offers output, info, copy-as-new and apply actions. On Android the rows are
 * built on a background task after a 1.5 s delay while a notice is shown; on other platforms they
 * are built at once. Row callbacks either rebuild the board from a fresh theme path or invalidate
 * a single item.
 */
using FenroRa;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelfDefindUIPage : ContentPage
	{
		/// <summary>
		/// Theme file name inside the themes directory. CreateNew replaces it, so later reloads,
		/// output and apply act on the copy.
		/// </summary>
		private string fileName;

		private IThemeInfo themeInfo;

		public SelfDefindUIPage(string fileName)
		{
			InitializeComponent();
			this.fileName = fileName;
			IThemePath themePath = DependencyService.Get<IThemePath>();
			themePath.setThemeName(fileName);
			board.Theme = themePath;
			if (Device.RuntimePlatform.Equals(Device.Android))
			{
				// The constructor does not await the build, so faults are only seen through this
				// continuation, which reports them.
				initDelay(board.Theme).ContinueWith(t => ErrorReporter.Report(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
			}
			else
			{
				notice.IsVisible = false;
				initImmediately(board.Theme);
			}
		}

		private async Task initDelay(IThemePath themePath)
		{
			await Task.Delay(1500);
			notice.IsVisible = false;
			// The rows are built off the UI thread, and initImmediately posts every layout change
			// back to the main thread itself.
			await Task.Factory.StartNew(delegate
			{
				initImmediately(themePath);
			});
		}

		private void initImmediately(IThemePath themePath)
		{
			Theme_Form theme = new Theme_Form(themePath);
			// The layout calls are posted in this order: begin, then each row added, then commit.
			Device.BeginInvokeOnMainThread(delegate
			{
				editLayout.BatchBegin();
			});
			// Until this runs, for example during the Android delay, OnInfoActivated passes a null
			// themeInfo.
			themeInfo = theme;
			foreach (ThemeColorItem iTEM in ThemeColorItem.ITEMS)
			{
				PictuceEditView itemView = new PictuceEditView(iTEM, theme);
				itemView.OnRefreshTheme = delegate
				{
					reLoadTheme();
				};
				itemView.OnRefreshItem = delegate(ThemeItem item)
				{
					reloadThemeItem(item);
				};
				itemView.OnClickMe = delegate(PictuceEditView thisItem)
				{
					// Only color rows open the shared picker, with the row as its target. Picture
					// rows below get no click handler.
					colorPicker.Target = thisItem;
					colorPicker.IsVisible = true;
				};
				Device.BeginInvokeOnMainThread(delegate
				{
					editLayout.Children.Add(itemView);
				});
			}
			foreach (ThemePictureItem iTEM2 in ThemePictureItem.ITEMS)
			{
				PictuceEditView itemView = new PictuceEditView(iTEM2, theme);
				itemView.OnRefreshTheme = delegate
				{
					reLoadTheme();
				};
				itemView.OnRefreshItem = delegate(ThemeItem item)
				{
					reloadThemeItem(item);
				};
				Device.BeginInvokeOnMainThread(delegate
				{
					editLayout.Children.Add(itemView);
				});
			}
			colorPicker.afterPickColor = delegate(object taget, Color color)
			{
				// The cast relies on Target having been set to a row by OnClickMe. The row shows
				// the color and theme writes it to the file.
				PictuceEditView pictuceEditView = (PictuceEditView)taget;
				pictuceEditView.setColor(color);
				theme.saveItem(pictuceEditView.ThemeItem as ThemeColorItem, color);
			};
			Device.BeginInvokeOnMainThread(delegate
			{
				editLayout.BatchCommit();
			});
		}

		private void OnOuputActivated(object sender, EventArgs args)
		{
			// A new instance is used so the board's shared path object is not renamed. The cast
			// requires the implementation to also be an IDataBasePath.
			IThemePath obj = DependencyService.Get<IThemePath>(DependencyFetchTarget.NewInstance);
			obj.setThemeName(fileName);
			string source = ((IDataBasePath)obj).getPathAndCreateIfNoExist();
			DependencyService.Get<IOutputFile>().output(source);
		}

		private async void OnInfoActivated(object sender, EventArgs args)
		{
			await base.Navigation.PushAsync(new CyroLix.LittePage.ThemeInfoPage(this.themeInfo));
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}

		private void reLoadTheme()
		{
			// Each reload builds a new path object for the current fileName and counts one more
			// theme change.
			IThemePath obj = DependencyService.Get<IThemePath>(DependencyFetchTarget.NewInstance);
			obj.setThemeName(fileName);
			board.Theme = obj;
			DependencyService.Get<IAppSet>().plusOne("THEME_CHANGE_COUNT");
		}

		private void reloadThemeItem(ThemeItem item)
		{
			// Only the changed item is redrawn, not the whole theme.
			board.Invalidate(item);
		}

		private void CreateNew(object sender, EventArgs args)
		{
			IDialog dialog = DependencyService.Get<IDialog>(DependencyFetchTarget.NewInstance);
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
			dialog.ShowEntry("通知", "请输入新的主题名", fileNameWithoutExtension, delegate(string targetName)
			{
				// Example: with fileName "dark.th", typing "dark" gives "dark 副本.th", so the copy
				// never targets its own source.
				string value = targetName + ".th";
				if (fileName.Equals(value))
				{
					targetName += " 副本";
				}
				targetName += ".th";
				string value2 = DependencyService.Get<IThemeFilesDirectoryPath>().Get();
				string sourceFileName = Path.Combine(value2, fileName);
				string destFileName = Path.Combine(value2, targetName);
				DependencyService.Get<IFile>().copy(sourceFileName, destFileName);
				// From here on the page edits the copy.
				fileName = targetName;
				reLoadTheme();
			});
		}

		private void Apply(object sender, EventArgs args)
		{
			IAppSet appSet = DependencyService.Get<IAppSet>();
			appSet.plusOne("THEME_CHANGE_COUNT");
			// Stores the file name as the current theme and counts one more theme change.
			appSet.save("CURRENT_THEME", fileName);
			DisplayAlert("通知", "已将" + fileName + "设为当前主题", "确定");
		}
	}
}
