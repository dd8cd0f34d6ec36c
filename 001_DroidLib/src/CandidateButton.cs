/*
 * A button for one candidate word: it shows the word's display text, and a click enters the word
 * through the shared core handler. A long press asks about the word only when the word allows it.
 * Touch down enlarges the button to 1.1 times its size, and release or cancel restores it. Both
 * event handlers are static and find their word through the sender, so one delegate serves every
 * button, and Dispose unhooks them.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Text;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class CandidateButton : SHButton
    {

        private WordStructure wordStructure;

        public CandidateButton(Context context) : base(context)
        {

            // Long words are shortened in the middle and kept on one centred line.
            this.Ellipsize = TextUtils.TruncateAt.Middle;
            SetSingleLine(true);
            Gravity = GravityFlags.Center;

            base.Click += clickHandler;
            base.LongClick += longClickHandler;
        }

        public FenroRa.WordStructure getWordStructure()
        {
            return this.wordStructure;
        }
        public void setWordStructure(FenroRa.WordStructure wordStructure)
        {
            this.wordStructure = wordStructure;
            this.Text = wordStructure.getShowWord();
        }
        public override bool OnTouchEvent(MotionEvent e)
        {

            // The base touch handling runs first, and its result is returned unchanged. Scaling is
            // only visual, and any error it raises is reported instead of being thrown into touch
            // dispatch.
            bool result = this.OnTouchEventOrigin(e);
            try
            {

                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        this.ScaleTo(1.1f);
                        break;
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        this.ScaleTo(1.0f);
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex);
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            base.Click -= clickHandler;
            base.LongClick -= longClickHandler;
            base.Dispose(disposing);
        }
        static EventHandler clickHandler = (object sender, EventArgs e) =>
        {
            // The sender is cast back to CandidateButton, so this handler must only be attached to
            // candidate buttons, each with a word already set.
            CandidateButton b = (CandidateButton)sender;
            b.getWordStructure().inputBy(CrossIMECoreHandler.Instance);
        };

        static EventHandler<LongClickEventArgs> longClickHandler = (object sender, LongClickEventArgs e) =>
        {
            // Only words that can be deleted or put first are asked about.
            if ((sender as CandidateButton).getWordStructure().isCanBeOperate())
            {
                CrossIMECoreHandler.Instance.showAsk((sender as CandidateButton).getWordStructure());
            }
        };
    }
}
