/*
 * A TextView-based key that draws a themed icon, background and text colour, and turns raw touches
 * into callbacks. Theme items are stored by the property setters and loaded asynchronously from
 * Theme_Droid, then applied when they arrive. On Down the key records the start point, arms a
 * long-press timer and enlarges itself. Move checks for horizontal swipes. Up classifies the
 * release as a click or as a drag out in one of four directions. Long-press timers are matched
 * through a static counter shared by all keys.
 */
using System;
using Android.Content;
using Android.Widget;
using FenroRa;
using Android.Graphics;

namespace DroidLib
{
    public class SHButton : TextView, ISHLayout
    {
        /// <summary>
        /// The theme is taken from the Context in init. While it is null, the item setters only
        /// store their values, and the Theme setter applies them later.
        /// </summary>
        private Theme_Droid theme;
        private ThemePictureItem iconItem;
        private ThemePictureItem backgroundItem;
        private ThemeColorItem foregroundColorItem;
        private ThemeColorItem backgroundColorItem;
        private ThemeColorItem beClickColorItem;

        private Bitmap icon;
        /// <summary>
        /// This is set once a swipe fires during the current gesture. The release is then not
        /// treated as a click or a drag.
        /// </summary>
        private bool isRespondToSwip;
        /// <summary>
        /// These hold the Down position in view coordinates. checkIfSwip moves lastX forward after
        /// each swipe step.
        /// </summary>
        private float lastX;
        private float lastY;
        /// <summary>
        /// This is true when the gesture began inside this view. It gates swipe and release
        /// handling, and is cleared after Up and Cancel.
        /// </summary>
        private bool isTouchMe;

        /// <summary>
        /// This fires after clickInside for every release that counts as a click. It also fires on
        /// Cancel when the touch began inside.
        /// </summary>
        public Action<SHButton> onTouchMe;


        public Action<SHButton> clickInside;
        public Action<SHButton> dragOutsideToUP;
        public Action<SHButton> dragOutsideToLeft;
        public Action<SHButton> dragOutsideToRight;
        public Action<SHButton> dragOutsideToDown;
        public Action<SHButton, Diretion> swipAction;
        public Action<SHButton> longPressBegain;
        public Action<SHButton> longPressEnd;
        public Action playSound { get; set; }
        private bool hightlighted;
        private Android.Graphics.Color normalBackgroundColor;
        /// <summary>
        /// The counter is static and shared by every SHButton. Each Down and each long-press end
        /// increments it, so a pending timer from an earlier press sees a different value and does
        /// nothing.
        /// </summary>
        private static int longPressId = 0;
        private SHParament parament = new SHParament();

        public SHParament GetLayoutParament()
        {
            return parament;
        }

        private static Paint paint = new Paint();

        /// <summary>
        /// This is the swipe and drag threshold in pixels. init replaces the initial 50 with a
        /// tenth of the screen width, for example 1080 / 10 = 108. It stays 50 when no handler
        /// instance exists, because the null flows through the division to ??.
        /// </summary>
        private int SWIP_ALLOW = 50;



        public SHButton(Context context) : base(context)
        {
            init();
        }

        /// <summary>
        /// Both constructors run this. The Context must implement IThemable: otherwise the as-cast
        /// gives null and the getTheme call throws a NullReferenceException.
        /// </summary>
        private void init()
        {
            this.theme = (((Android.Views.View)this).Context as IThemable).getTheme();
            ((TextView)this).TextSize = (float)SHTextSize.getTextSize();
            base.SetSingleLine(true);
            ((TextView)this).SetMinWidth(0);
            ((TextView)this).SetMinHeight(0);
            this.SetPadding(0, 0, 0, 0);
            // The theme is already set at this point, so this starts loading the text colour.
            this.ForegroundColorItem = ThemeColorItem.FOREGROUND_COLOR;
            SWIP_ALLOW = CrossIMECoreHandler.Instance?.getScreenWidth() / 10 ?? 50;
        }

        public SHButton(IntPtr p, Android.Runtime.JniHandleOwnership tran) : base(p, tran)
        {
            init();
        }

        /// <summary>
        /// The value is stored even when it is null or when no theme is set yet, so a later Theme
        /// assignment can load it.
        /// </summary>
        public ThemePictureItem IconItem
        {
            get
            {
                return this.iconItem;
            }
            set
            {
                this.iconItem = value;
                if (this.iconItem == null || this.theme == null)
                {
                    return;
                }
                this.setPicture(this.iconItem);
            }
        }

        /// <summary>
        /// async void: the icon lands after the await, and the key may already have been drawn
        /// without it, so it asks for a redraw. A failure here cannot be caught by the setter.
        /// </summary>
        private async void setPicture(ThemePictureItem iconItem)
        {
            // The theme image is tried first. If there is none, a drawable resource whose field
            // name matches the item's Name is used. If no such resource exists, the icon stays as
            // it was.
            Bitmap image = await this.theme.getThemeItem(iconItem);
            if (image == null)
            {
                var drawableId = getResourceByReflect(iconItem.Name);
                if (drawableId == 0)
                {
                    return;
                }
                image = BitmapFactory.DecodeResource(this.Context.Resources, drawableId);
                if (image == null)
                {
                    return;
                }
            }
            this.icon = image;
            // The image arrives after the await, possibly after the key was drawn, so a redraw is
            // requested.
            Invalidate();
        }

        /// <summary>
        /// This looks up a field named imageName on Resource.Drawable. Any failure, including a
        /// missing field, ends in the catch and returns 0, which callers treat as "not found".
        /// </summary>
        public int getResourceByReflect(string imageName)
        {
            Type aClass = typeof(Resource.Drawable);
            int resId = 0;
            try
            {
                var field = aClass.GetField(imageName);
                resId = (int)field.GetValue(field.Name);
            }
            catch (Exception e)
            { } //这里通过反射来获取资源
            return resId;
        }

        /// <summary>
        /// The method always returns true, so the button receives the rest of every gesture that
        /// reaches it.
        /// </summary>
        public override bool OnTouchEvent(Android.Views.MotionEvent e)
        {
            switch (e.Action)
            {
                case Android.Views.MotionEventActions.Down:
                    this.lastX = e.GetX();
                    this.lastY = e.GetY();
                    this.isRespondToSwip = false;
                    this.isTouchMe = SHViewExtention.isTouchPointInView(this, e);
                    if (longPressBegain != null)
                    {
                        // The timer starts only when a long-press handler is assigned. It is not
                        // awaited, so the Down handling continues immediately.
                        begainTimeToLongPress(++longPressId);
                    }
                    this.ScaleTo(1.1f);
                    break;
                case Android.Views.MotionEventActions.Move:
                    this.checkIfSwip(e);
                    break;
                case Android.Views.MotionEventActions.Cancel:
                    // Cancel reports onTouchMe but never clickInside.
                    if (isTouchMe) onTouchMe?.Invoke(this);
                    longPressEnd0();
                    this.ScaleTo(1f);
                    this.isTouchMe = false;
                    break;
                case Android.Views.MotionEventActions.Up:
                    // The long press is ended before the release is classified. This invalidates
                    // any pending timer and invokes longPressEnd even for a short tap.
                    longPressEnd0();
                    this.checkIfDragOutside(e);

                    this.isTouchMe = false;
                    this.ScaleTo(1f);
                    break;
            }
            return true;
        }

        /// <summary>
        /// longPressBegain runs 800 ms after Down only if no other Down or end happened meanwhile.
        /// For example, Down sets the id to 5 and Up after 300 ms raises the counter to 6. When the
        /// timer wakes it sees 6 ≠ 5 and returns.
        /// </summary>
        private async System.Threading.Tasks.Task begainTimeToLongPress(int id)
        {
            await System.Threading.Tasks.Task.Delay(800);
            if (longPressId != id)
            {
                return;
            }
            longPressBegain(this);
        }

        private void longPressEnd0()
        {
            longPressId++;
            longPressEnd?.Invoke(this);
        }

        /// <summary>
        /// This gives subclasses TextView's own touch handling, bypassing the gesture logic above.
        /// </summary>
        protected bool OnTouchEventOrigin(Android.Views.MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// The icon is scaled to fit inside the view with its aspect ratio kept, and centred along
        /// the spare axis. For example, a 200×100 view (ratio 2) with a 50×50 icon (ratio 1) gives
        /// a drawn width of 100 and startX = 50, so the icon fills the rectangle (50, 0, 150, 100).
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (this.icon != null)
            {
                var imageWidth = this.icon.Width;
                var imageHeight = this.icon.Height;
                var oldArea = new Rect(0, 0, imageWidth, imageHeight);
                Rect newArea = null;

                var viewSizeRate = ((double)this.Width / this.Height);
                var imageSizeRate = imageWidth * 1.0 / imageHeight;
                if (viewSizeRate > imageSizeRate)
                {
                    int validImageWidth = (int)(this.Height * imageSizeRate);
                    int startX = ((this.Width - validImageWidth) / 2);
                    newArea = new Rect(startX, 0, startX + validImageWidth, this.Height);
                }
                else
                {
                    int validImageHeight = (int)(this.Width / imageSizeRate);
                    int startY = ((this.Height - validImageHeight) / 2);
                    newArea = new Rect(0, startY, this.Width, startY + validImageHeight);
                }
                paint.Dither = (true);
                paint.AntiAlias = (true);
                paint.Color = Android.Graphics.Color.Black;

                // Bitmap filtering and anti-aliasing are enabled for the scaled draw. The static
                // paint is shared by all buttons.
                canvas.DrawFilter = new PaintFlagsDrawFilter(0, Android.Graphics.PaintFlags.AntiAlias | Android.Graphics.PaintFlags.FilterBitmap);
                canvas.DrawBitmap(this.icon, oldArea, newArea, paint);
            }
        }

        /// <summary>
        /// A swipe needs horizontal travel above SWIP_ALLOW and vertical travel below it, measured
        /// from the Down point. Only lastX is reset after each step, so with a threshold of 108 a
        /// continuous 250-pixel slide can fire twice. Vertical drift keeps being measured from
        /// Down.
        /// </summary>
        private void checkIfSwip(Android.Views.MotionEvent evt)
        {
            if (!this.isTouchMe)
            {
                return;
            }
            if (this.swipAction == null)
            {
                return;
            }
            var last = (Android.Views.MotionEvent)evt;
            var dx = last.GetX() - lastX;
            var dy = last.GetY() - lastY;
            if ((Math.Abs(dx) > SWIP_ALLOW) && (Math.Abs(dy) < SWIP_ALLOW))
            {
                this.isRespondToSwip = true;
                if (dx > 0)
                {
                    this.swipAction?.Invoke(this, Diretion.Right);
                }
                else
                {
                    this.swipAction?.Invoke(this, Diretion.Left);
                }
                lastX = last.GetX();
            }
        }

        /// <summary>
        /// The release is ignored if the gesture started outside or already swiped. A release
        /// inside the view is a plain click.
        /// </summary>
        private void checkIfDragOutside(Android.Views.MotionEvent evt)
        {
            if (!this.isTouchMe || this.isRespondToSwip)
            {
                return;
            }
            var last = (Android.Views.MotionEvent)evt;
            if (SHViewExtention.isTouchPointInView(this, evt))
            {
                this.clickInside?.Invoke(this);
                onTouchMe?.Invoke(this);
            }
            else if (this.isTouchMe)
            {
                var width = this.Width;
                var height = this.Height;
                // The view's two diagonals split the plane around it into four triangles. When
                // both flags are true the point is above both diagonals (up), when only right is
                // true it is on the left, when only left is true it is on the right, and when
                // neither is true it is below. For example, on a 100×50 view a release at (50,
                // −40) gives 25 > −40 for both flags, so the release counts as up.
                bool left = ((float)height / width) * last.GetX() > last.GetY();
                bool right = -(float)height / width * last.GetX() + height > last.GetY();
                // Up and down also need vertical travel beyond SWIP_ALLOW, which is the leftRight
                // flag. Left and right need horizontal travel, which is the upDown flag.
                bool upDown = Math.Abs(lastX - last.GetX()) > SWIP_ALLOW;
                bool leftRight = Math.Abs(lastY - last.GetY()) > SWIP_ALLOW;
                // A drag whose direction has no handler, or that passes none of the checks, counts
                // as a click.
                bool action = false;
                if (left && right && leftRight)
                {
                    action = dragOutsideToUP == null;
                    this.dragOutsideToUP?.Invoke(this);
                }
                else if (!left && right && upDown)
                {
                    action = dragOutsideToLeft == null;
                    this.dragOutsideToLeft?.Invoke(this);
                }
                else if (left && !right && upDown)
                {
                    action = dragOutsideToRight == null;
                    this.dragOutsideToRight?.Invoke(this);
                }
                else if (!left && !right && leftRight)
                {
                    action = this.dragOutsideToDown == null;
                    this.dragOutsideToDown?.Invoke(this);
                }
                else
                {
                    action = true;
                }
                if (action)
                {
                    this.clickInside?.Invoke(this);
                    onTouchMe?.Invoke(this);
                }
            }
            this.isTouchMe = false;
        }

        public ThemePictureItem BackgroundItem
        {
            get
            {
                return this.backgroundItem;
            }
            set
            {
                this.backgroundItem = value;
                if (this.backgroundItem == null || this.theme == null)
                {
                    return;
                }
                this.setBackgroundPicture(this.backgroundItem);
            }
        }

        /// <summary>
        /// When highlighting is turned off, the background picture is restored if one is set;
        /// otherwise the background becomes transparent. Lowercase setBackgroundColor is the
        /// asynchronous theme lookup, and uppercase SetBackgroundColor is Android's own method.
        /// </summary>
        public bool Highlighted
        {
            set
            {
                hightlighted = value;
                if (hightlighted)
                {
                    this.setBackgroundColor(ThemeColorItem.CLICKED_BUTTON_BACKGROUND_COLOR);
                }
                else if (this.BackgroundItem != null)
                {
                    setBackgroundPicture(BackgroundItem);
                }
                else
                {
                    this.SetBackgroundColor(Color.Transparent);
                }
            }
            get
            {
                return hightlighted;
            }
        }

        /// <summary>
        /// Unlike the icon, the background has no resource fallback. A missing theme image leaves
        /// the current background unchanged.
        /// </summary>
        private async void setBackgroundPicture(ThemePictureItem backgroundItem)
        {
            var image = await this.theme.getThemeItem(backgroundItem);
            if (image == null)
            {
                return;
            }
            this.Background = new Android.Graphics.Drawables.BitmapDrawable(image);
        }

        public ThemeColorItem ForegroundColorItem
        {
            get
            {
                return this.foregroundColorItem;
            }
            set
            {
                this.foregroundColorItem = value;
                if (this.foregroundColorItem == null || this.theme == null)
                {
                    return;
                }
                this.setTitleColor(this.foregroundColorItem);
            }
        }

        private async void setTitleColor(ThemeColorItem foregroundColorItem)
        {
            Color color = await this.theme.getThemeItem(foregroundColorItem);
            this.SetTextColor(color);
        }

        public ThemeColorItem BackgroundColorItem
        {
            get
            {
                return this.backgroundColorItem;
            }
            set
            {
                this.backgroundColorItem = value;
                if (this.backgroundColorItem == null || this.theme == null)
                {
                    return;
                }
                this.setBackgroundColor(this.backgroundColorItem);
            }
        }

        private async void setBackgroundColor(ThemeColorItem backgroundColorItem)
        {
            Color color = await this.theme.getThemeItem(backgroundColorItem);
            this.SetBackgroundColor(color);
        }

        /// <summary>
        /// Assigning a non-null theme applies all four stored items again, so any items set while
        /// the theme was missing get loaded.
        /// </summary>
        public Theme_Droid Theme
        {
            get
            {
                return this.theme;
            }
            set
            {
                this.theme = value;
                if (this.theme == null)
                {
                    return;
                }
                this.IconItem = this.iconItem;
                this.BackgroundItem = backgroundItem;
                this.ForegroundColorItem = foregroundColorItem;
                this.BackgroundColorItem = backgroundColorItem;
            }
        }

    }

}
