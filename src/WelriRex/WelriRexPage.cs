/*
 * The per-type page cache and the stack are static, shared by every page, while each page keeps
 * its own inited and isActive flags. Open and HideIfActive consult those flags, so the Init,
 * Refresh, Active and Hide hooks run only when a page's state actually changes.
 */
using System;
using System.Collections.Generic;

namespace WelriRex
{
    /// <summary>
    /// Page stack. One instance per page type; Init runs once. ShowPage hides the covered pages
    /// (HideOther), pushes, then Refresh and Active. ClosePage pops, hides, and re-shows the pages
    /// that come back into view. Back and input go to the top page. PopUp/NoNeedBack pages are not
    /// stacked.
    /// </summary>
    public abstract class WelriRexPage
    {
        public enum InputEvent
        {
            SingleTapAndNothingClick,
            DoubleTapAndNothingClick,
            SlideUp,
            SlideDown,
            SlideLeft,
            SlideRight
        }

        /// <summary>
        /// One instance per concrete type, kept until Reset; ShowPage creates it with new T() on
        /// first use.
        /// </summary>
        private static Dictionary<Type, WelriRexPage> pages = new Dictionary<Type, WelriRexPage>();
        /// <summary>
        /// The last element is the top page; ClosePage never removes index 0, which stays as the
        /// root.
        /// </summary>
        private static List<WelriRexPage> stack = new List<WelriRexPage>();

        private UIType type;
        private UIMode mode;
        private bool inited;
        private bool isActive;

        public WelriRexIntent Intent { get; private set; }

        protected WelriRexPage(UIType type, UIMode mode)
        {
            this.type = type;
            this.mode = mode;
        }

        public virtual void Init() { }
        public virtual void Refresh() { }
        /// <summary>
        /// Overrides should call the base, since isActive decides whether ShowPage, ClosePage and
        /// HideIfActive call the hooks again.
        /// </summary>
        public virtual void Active() { isActive = true; }
        public virtual void Hide() { isActive = false; }
        public virtual void OnInputBack() { }
        public virtual void OnInputEvent(InputEvent eventType) { }

        private bool Stacked
        {
            get { return type != UIType.PopUp && mode != UIMode.NoNeedBack; }
        }

        private static WelriRexPage Top
        {
            get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
        }

        public static void ShowPage<T>(WelriRexIntent intent = null) where T : WelriRexPage, new()
        {
            WelriRexPage page;
            if (!pages.TryGetValue(typeof(T), out page))
            {
                page = new T();
                pages[typeof(T)] = page;
            }

            // PopUp and NoNeedBack pages only open, and only when not already showing; nothing is
            // covered or pushed, and back and input events never reach them since those go to the
            // stack top.
            if (!page.Stacked)
            {
                if (!page.isActive)
                {
                    page.Open(intent);
                }
                return;
            }

            int index = stack.IndexOf(page);
            if (index >= 0)
            {
                // already in the stack: close what is above it; a new intent opens it afresh
                while (stack.Count - 1 > index)
                {
                    WelriRexPage top = Top;
                    stack.RemoveAt(stack.Count - 1);
                    top.HideIfActive();
                }
                // With no intent and already active, the page is left as is; e.g. showing a page
                // that has two others above it pops and hides those two and keeps this one's
                // state.
                if (!page.isActive || intent != null)
                {
                    page.Open(intent);
                }
                return;
            }

            // Covered pages are hidden from the top down but stay in the stack, so ClosePage can
            // bring them back.
            if (page.mode == UIMode.HideOther)
            {
                WelriRexPage[] covered = stack.ToArray();
                for (int i = covered.Length - 1; i >= 0; i--)
                {
                    covered[i].HideIfActive();
                }
            }
            // Pushed before Open, so code in Init, Refresh or Active already sees this page as the
            // top.
            stack.Add(page);
            page.Open(intent);
        }

        private void Open(WelriRexIntent intent)
        {
            // Intent is replaced on every open, with null too; Init runs on the first open only,
            // Refresh and Active every time.
            Intent = intent;
            if (!inited)
            {
                inited = true;
                Init();
            }
            Refresh();
            Active();
        }

        private void HideIfActive()
        {
            // Intent is dropped even when the page was already hidden.
            Intent = null;
            if (isActive)
            {
                Hide();
            }
        }

        /// <summary>
        /// Closes the top page; the root page stays.
        /// </summary>
        public static void ClosePage()
        {
            if (stack.Count <= 1)
            {
                return;
            }
            WelriRexPage top = Top;
            stack.RemoveAt(stack.Count - 1);
            top.HideIfActive();

            // re-show from the nearest HideOther page up to the new top
            int from = stack.Count - 1;
            // Walks down to the nearest HideOther page, or to index 0. With stack
            // [Home(HideOther), A(HideOther), B(NeedBack)] after closing a page above B, the walk
            // stops at A, so A and B reopen if hidden while Home stays hidden.
            while (from > 0 && stack[from].mode != UIMode.HideOther)
            {
                from--;
            }
            for (int i = from; i < stack.Count; i++)
            {
                if (!stack[i].isActive)
                {
                    // Reopened with a null intent, so a page's earlier intent is not restored.
                    stack[i].Open(null);
                }
            }
        }

        public static void ClosePage<T>() where T : WelriRexPage
        {
            // Closes only when T is exactly the top page's type; a lower page of type T is left in
            // place.
            if (IsTopPage<T>())
            {
                ClosePage();
            }
        }

        public static bool IsTopPage<T>() where T : WelriRexPage
        {
            // Exact type match, not assignability: a subclass of T on top does not count.
            return Top != null && Top.GetType() == typeof(T);
        }

        public static void TriggerOnInputBack()
        {
            if (Top != null)
            {
                Top.OnInputBack();
            }
        }

        public static void TriggerOnInputEvent(InputEvent eventType)
        {
            if (Top != null)
            {
                Top.OnInputEvent(eventType);
            }
        }

        // a new app start (ApplicationFacade.Startup) begins with no pages
        internal static void Reset()
        {
            // Drops every page without calling Hide on it.
            pages.Clear();
            stack.Clear();
        }
    }
}
