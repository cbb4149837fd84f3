/*
 * Keeps every screen of the handheld application in one place and moves the user between them.
 * Each screen form is built lazily by its property, and CreateAndInitialize reads every one of
 * them up front so that all exist before use. ShowForm and HideForm do the actual switching. The
 * CurrentForm setter keeps a short history of visited forms and raises the lost-focus handlers
 * registered through RaiseLostFocusOnLeave. The static Ask* methods turn a profile preference into
 * a yes/no answer, marshalling any dialog onto the thread that owns the shared message box. The
 * nested Fonts class hands out cached Font instances that are created on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ValvaTix.PDA.Interface;

namespace ValvaTix.PDA
{
    public class FormManager
    {
        #region Constants
        private const uint SIPF_OFF = 0x0;
        private const uint SIPF_ON = 0x1;
        #endregion
        #region Variables
        /// <summary>
        /// History of visited forms, with the most recent on top. The CurrentForm setter caps it at
        /// ten entries, so the initial capacity of 256 is never reached. Only the setter pushes
        /// onto it, and ShowForm and HideForm never touch it.
        /// </summary>
        private Stack<Form> shownForms = new Stack<Form>(256);
        /// <summary>
        /// Static, so one map serves every FormManager instance. It is keyed by form reference and
        /// holds at most one handler per form, because a later registration overwrites an earlier
        /// one. The CurrentForm setter is the only reader.
        /// </summary>
        private static Dictionary<Form, EventHandler> lostFocusHandlers = new Dictionary<Form, EventHandler>();
        #endregion
        #region Forms definitions
        /// <summary>
        /// Every form property below follows the same pattern: the first read constructs the form
        /// and stores it in its field, and each later read returns that same instance. A form is
        /// therefore built once per FormManager and reused, never recreated, for as long as the
        /// manager lives.
        /// </summary>
        private IdentificacionForm login;
        public IdentificacionForm Login
        {
            get
            {
                if (login == null)
                    login = new IdentificacionForm();
                return login;
            }
        }
        private SelectForm select;
        public SelectForm Select
        {
            get
            {
                if (select == null)
                    select = new SelectForm();
                return select;
            }
        }
        private RutaForm route;
        public RutaForm Route
        {
            get
            {
                if (route == null)
                    route = new RutaForm();
                return route;
            }
        }

        private SelectRouteForm selectRoute;
        public SelectRouteForm SelectRoute
        {
            get
            {
                if (selectRoute == null)
                    selectRoute = new SelectRouteForm();
                return selectRoute;
            }
        }

        private MedirForm measure;
        public MedirForm Measure
        {
            get
            {
                if (measure == null)
                    measure = new MedirForm();
                return measure;
            }
        }

        private ConfiguracionForm configure;
        public ConfiguracionForm Configure
        {
            get
            {
                if (configure == null)
                    configure = new ConfiguracionForm();
                return configure;
            }
        }
 

        private SynchronizationForm synchronization;
        public SynchronizationForm Synchronization
        {
            get
            {
                if (synchronization == null)
                    synchronization = new SynchronizationForm();
                return synchronization;
            }
        }
       
        /// <summary>
        /// ShowForm falls back to this form whenever it is asked to show null, including ShowForm()
        /// called while the history is empty.
        /// </summary>
        private Leaving leaving;
        public Leaving Exiting
        {
            get 
            {
                if (leaving == null)
                    leaving = new Leaving();
                return leaving;
            }
        }

        private SynchronizationConfigurationForm synchronizationConfiguration;
        public SynchronizationConfigurationForm SynchronizationConfiguration
        {
            get
            {
                if (synchronizationConfiguration == null)
                    synchronizationConfiguration = new SynchronizationConfigurationForm();
                return synchronizationConfiguration;

            }
        }

        /// <summary>
        /// Private, so only HideForm uses it. It is shown behind whatever form was just hidden, so
        /// that some window always covers the screen.
        /// </summary>
        private BackgroundWall background;
        private BackgroundWall Background
        {
            get 
            {
                if (background == null)
                    background = new BackgroundWall();
                return background;
            }
        }

        private ScreenBlocked blocking;
        public ScreenBlocked Blocking
        {
            get
            {
                if (blocking == null)
                    blocking = new ScreenBlocked();
                return blocking;
            }
        }
     
        private PasswordChanging passwordChanging;
        public PasswordChanging PasswordChanging
        {
            get
            {
                if (passwordChanging == null)
                    passwordChanging = new PasswordChanging();
                return passwordChanging;
            }
        }

        private IncidenceForm incidenceForm;
        public IncidenceForm IncidencingForm
        {
            get
            {
                if (incidenceForm == null)
                    incidenceForm = new IncidenceForm();
                return incidenceForm;
            }
        }

        /// <summary>
        /// Unlike the other forms, this one is static. There is one message box for the whole
        /// process, shared by every manager and by the static Ask* methods, which need it without
        /// having a FormManager instance.
        /// </summary>
        private static MessageBoxForm messageBox;
        public static MessageBoxForm MessageBox
        {
            get
            {
                if (messageBox == null)
                    messageBox = new MessageBoxForm();
                return messageBox;
            }
        }
        #endregion
        #region Static methods
        /// <summary>
        /// Reading each property forces its form to be constructed now, in this order, rather than
        /// at first navigation. The tmpForm variable only gives each read a target and is never
        /// used. MessageBox is the static instance, so a second call to CreateAndInitialize builds
        /// a fresh set of instance forms but reuses the same message box.
        /// </summary>
        public static FormManager CreateAndInitialize()
        {
            FormManager manager = new FormManager();
            // Creates and initializes forms
            Form tmpForm = manager.Login;
            tmpForm = manager.Select;
            tmpForm = manager.Measure;
            tmpForm = manager.Route;
            tmpForm = manager.Configure;
            tmpForm = manager.SelectRoute;
            tmpForm = manager.Synchronization;
            tmpForm = manager.Exiting;
            tmpForm = manager.SynchronizationConfiguration;
            tmpForm = manager.Background;
            tmpForm = manager.Blocking;
            tmpForm = manager.PasswordChanging;
            tmpForm = manager.IncidencingForm;
            tmpForm = MessageBox;
            // Invoke needs a created handle: the message box (every Ask*), Configure (the
            // connectivity poller) and Synchronization (the sync worker) get theirs here.
            IntPtr handle = MessageBox.Handle;
            handle = manager.Configure.Handle;
            handle = manager.Synchronization.Handle;

            // The returned manager has every form built but none shown, and an empty history, so
            // CurrentForm is null until a caller sets it.
            return manager;
        }

        /// <summary>
        /// On desktop a form whose child takes the focus never raises its own GotFocus, so the
        /// handler is raised when the form is shown as well.
        /// </summary>
        public static void RaiseGotFocusOnShow(Form form, EventHandler handler)
        {
            // Each call adds another anonymous subscription that cannot be removed later.
            // Registering the same handler twice makes it run twice per show. The check on
            // form.Visible keeps it from running when the form is hidden. The sender passed
            // through is the form itself.
            form.VisibleChanged += delegate(object sender, EventArgs e) { if (form.Visible) handler(sender, e); };
        }

        /// <summary>
        /// Nor does it raise the form's own LostFocus: the handler is raised when another form
        /// becomes the current one (CurrentForm), as the device does when the form is left.
        /// </summary>
        public static void RaiseLostFocusOnLeave(Form form, EventHandler handler)
        {
            // The handler replaces any earlier one for the same form. It is not run here, but
            // later from the CurrentForm setter when a different form is pushed on top of this
            // one.
            lostFocusHandlers[form] = handler;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Builds nothing. Forms come into being only through their properties or through
        /// CreateAndInitialize.
        /// </summary>
        public FormManager()
        {
        }
        #endregion
        #region Methods
        #region Properties
        /// <summary>
        /// Returns the top of the history without removing it, or null when nothing has been
        /// recorded yet. It reflects what callers last assigned, which need not be the form that is
        /// currently visible, because ShowForm does not assign it.
        /// </summary>
        public Form CurrentForm
        {
            get
            {
                if (shownForms.Count > 0)
                    return shownForms.Peek();
                else
                    return null;
            }
            set
            {
                // Assigning the form that is already on top changes nothing and raises no handler,
                // so repeated assignments of one form leave a single history entry. The comparison
                // is by reference. A null value is pushed like any other value.
                if (shownForms.Count == 0 || shownForms.Peek()!=value)
                {
                    // The outgoing top is captured before the push, because after Push the call to
                    // Peek would return the new value instead.
                    Form left = shownForms.Count > 0 ? shownForms.Peek() : null;
                    shownForms.Push(value);
                    // The push happens first, so a handler that reads CurrentForm already sees the
                    // new form. Only forms registered through RaiseLostFocusOnLeave trigger a
                    // handler, and the form passed in is the one being left.
                    if (left != null && lostFocusHandlers.ContainsKey(left))
                        lostFocusHandlers[left](left, EventArgs.Empty);
                }
                // The count can exceed ten only right after a push, so this trim removes exactly
                // one entry, which is the oldest.
                if (shownForms.Count > 10)
                {
                    // Stack.ToArray lists entries from top to bottom, so index 0 is the newest
                    // entry. Pushing indices 9 down to 0 rebuilds the stack with the same order
                    // and drops index 10. Example: with forms F1 to F11 pushed in order,
                    // recentForms is F11 through F1, and the rebuilt stack holds F2 through F11
                    // with F11 on top.
                    Form[] recentForms = shownForms.ToArray();
                    shownForms.Clear();
                    for (int i = 9; i >= 0; i--)
                        shownForms.Push(recentForms[i]);
                }
            }

            
        }
        #endregion

        #region Hiding methods
        #region Public
        /// <summary>
        /// A null form is ignored, so the background is not shown either. The history is left as it
        /// is, so CurrentForm can still name the form that was just hidden.
        /// </summary>
        public void HideForm(Form form)
        {
            if (form == null) return;
            form.Hide();
            // Shown after the hide so that the background wall stands in for the form that has
            // just left the screen.
            Background.Show();
        }
        #endregion
        #endregion
        #region Showing methods
        #region Public
        public void ShowForm()
        {
            // Re-shows whatever the history names as current. With an empty history this is
            // ShowForm(null), which leads to the Exiting form.
            ShowForm(CurrentForm);
        }
        public void ShowForm(Form form)
        {
            // Null never reaches the Show call below. It is turned into the Exiting form, so a
            // failed lookup still ends on a screen rather than throwing.
            if (form == null)
            {
                form = Exiting;
            }
            // On desktop Show does nothing to a form already shown (the login under the menu):
            // hidden first, it raises its GotFocus handlers, as on CF. Without a window manager a
            // form shown again is neither raised nor given the focus: both done here.
            if (form.Visible && form != CurrentForm) form.Hide();
            // Show and BringToFront run even when the form is already current and visible, so
            // calling this again for the current form raises it again without any hide and show
            // cycle.
            form.Show();
            form.BringToFront();
            // Focus goes to the control the form last had active, so a text box keeps its caret
            // across switches. Only a form with no active control takes the focus itself.
            if (form.ActiveControl != null) form.ActiveControl.Focus(); else form.Focus();
        }
        #endregion
        #endregion
        #region Changing methods
        #region Jump to login
        public void ShowLogin()
        {
            /*
             * Changes the form
             * - Shows the login form
             */
            ShowForm(Login);
        }
        #endregion
        #region Jump to select menu
        public void ShowSelect()
        {
            /*
             * Changes the form
             * - Shows the select form
             */
            ShowForm(Select);
        }
        #endregion
        #region Jump to select route
        public void ShowSelectRoute()
        {
            /*
             * Changes the form
             * - Shows select route form
            */
            ShowForm(SelectRoute);
        }
        #endregion
        #region Jump to route menu
        /// <summary>
        /// Without a followed route there is nothing for the route form to display, so the user is
        /// sent to route selection instead.
        /// </summary>
        public void ShowRoute()
        {
            /*
             * Changes the form
             * - Shows route form
            */
            if (Program.ManagerRoute.RouteFollowed == null) ShowSelectRoute();
            else ShowForm(Route);
        }
        #endregion
        #region Jump to measure menu
        public void ShowMeasure()
        {
            ShowForm(Measure);
        }
        #endregion
        #region Jump to configure
        public void ShowConfigure()
        {
            // The profile setting decides whether local configuration may be changed. When it may
            // not, the request lands on the select menu rather than doing nothing.
            if (!Program.ManagerProfile.PermitirCambioConfLocalPDA)
                ShowForm(Select);
            else
                ShowForm(Configure);
        }
        #endregion
        #region Jump to synchronization
        public void ShowSynchronization()
        {
            /*
             * Changes the form
             * - Shows synchronization form
             */
            ShowForm(Synchronization);
        }
        #endregion
        #region Jump to exiting
        public void ShowLeaving()
        {
            /*
             * Changes the form
             * - Shows leaving form
             */
            ShowForm(Exiting);
        }
        #endregion
        #region Jump to synchronization configuration
        public void ShowSynchronizationConfiguration()
        {/*
            * Changes the form
            * - Synchronization configuration form
            */
            ShowForm(SynchronizationConfiguration);
        }
        #endregion
        #region ShowBlocking()
        public void ShowBlocking()
        {
            ShowForm(Blocking);
        }
        #endregion
        #region ShowPasswordChanging()
        public void ShowPasswordChanging()
        {
            ShowForm(PasswordChanging);
        }
        #endregion
        #region ShowIncidencing()
        public void ShowIncidencing(int contador)
        {
            // This does not go through ShowForm: the count is passed to an overload of Show on the
            // form itself, so the background, front-raising and focus handling in ShowForm are
            // skipped.
            IncidencingForm.Show(contador);
        }
        #endregion
        #endregion Changing Methods
        #region Preference Confirmation Dialogs
        #region Allowed already measured
        /// <summary>
        /// Asks for preference allow already measured when 
        /// </summary>
        /// <returns></returns>
        public static bool AskAlreadyMeasuredContador()
        {
            // Each preference confirmation follows the same three-way rule: Prompt shows an OK/Cancel
            // prompt, Allow returns true without a prompt, and any other state returns false,
            // showing an informational OK box in some cases.
            if(Program.ManagerProfile.AskAlreadyMeasured == PreferenceStates.Prompt) 
            {
                // Control.Invoke runs ShowDialogDel on the thread that owns the message box handle
                // and returns whatever that delegate returns, which is then cast to DialogResult.
                // This lets the Ask methods be called from worker threads, provided the handle
                // already exists, as CreateAndInitialize ensures.
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "El contador seleccionado ya ha sido medido. ¿Medir de todas formas?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.AskAlreadyMeasured == PreferenceStates.Allow)
                return true;
            else
            {
                // In the refusing branch, the dialog only informs the user. Its result is
                // discarded, and the method answers false whatever button was pressed.
                MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "Contador ya medido", MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Asks for preference allow measured when contador is out of route
        /// </summary>
        /// <returns></returns>
        public static bool AskOutOfRouteContador()
        {
            if (Program.ManagerProfile.AskOutOfRoute == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "El contador seleccionado está fuera de la ruta ¿medirlo?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.AskOutOfRoute == PreferenceStates.Allow)
                return true;
            else
            {
                MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "El contador seleccionado está fuera de la ruta", MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Asks for preference allow selecting a contador in the route, when user is not following the route.
        /// </summary>
        /// <returns></returns>
        public static bool AskJumpInRoute()
        {
            // This reads the same AskOutOfRoute preference as AskOutOfRouteContador, so a single
            // profile setting governs both questions. Only the prompt wording differs.
            if (Program.ManagerProfile.AskOutOfRoute == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "El contador seleccionado no es el siguiente en la ruta. ¿Pasar a ese contador?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.AskOutOfRoute == PreferenceStates.Allow)
                return true;
            else
            {
                MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "El contador seleccionado no es el siguiente en la ruta", MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Asks for preference allow measured when contador is too high
        /// </summary>
        /// <returns></returns>
        public static bool AskMeasureOutOfGoodRange()
        {
            if (Program.ManagerProfile.AskTooHighMeasure == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "La medida tomada es demasiado alta, ¿seguir de todas formas?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.AskTooHighMeasure == PreferenceStates.Allow)
                return true;
            else
            {                
                // Unlike the out-of-route and already-measured cases, a refused measurement here
                // returns false silently, with no informational box.
                return false;
            }
        }
        /// <summary>
        /// Asks for preference allow measured when contador is too low (below last measure)
        /// </summary>
        /// <returns></returns>
        public static bool AskMeasureBelowLastMeasure()
        {
            if (Program.ManagerProfile.AskTooLowMeasure == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "La medida tomada es menor que la última medida, ¿seguir de todas formas?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.AskTooLowMeasure == PreferenceStates.Allow)
                return true;
            else
            {
                // Also silent on refusal, like AskMeasureOutOfGoodRange.
                return false;
            }
        }
        /// <summary>
        /// Asks for preference go to next route
        /// </summary>
        /// <returns></returns>
        public static bool AskGoToNextRoute()
        {
            if (Program.ManagerProfile.GoToNextRoute == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Pasar a siguiente ruta?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.GoToNextRoute == PreferenceStates.Allow)
                return true;
            else
            {
                MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "Ruta terminada", MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        ///Asks for preference incidence
        /// </summary>
        /// <returns></returns>
        public static bool AskIncidence()
        {
            // Follows the same three-way rule, and a refusal shows an informational box before
            // returning false.
            if (Program.ManagerProfile.AskIncidence == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Anotar incidencia de lectura?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.AskIncidence == PreferenceStates.Allow)
                return true;
            else
            {
                MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "Incidencias no permitidas", MessageBoxButtons.OK);
                return false;
            }
        }
        #endregion
        #region Others
        /// <summary>
        /// Asks for confirmation when connection is detected. 
        /// Delegate when application is searching for connections in the background.
        /// </summary>
        /// <returns></returns>
        public static bool AskStartSynchronization()
        {
            // There is no preference check: the user is always prompted. Because it goes through
            // Invoke, it can be called from the background search for connections.
            DialogResult result = (DialogResult)MessageBox.Invoke(
                MessageBox.ShowDialogDel, 
                "Conexión detectada, ¿Iniciar sincronización?", MessageBoxButtons.OKCancel);
            return result == DialogResult.OK;
        }


        /// <summary>
        /// Asks for preference go to measure after a scanner
        /// </summary>
        /// <returns></returns>
        public static bool AskGoToMeasureAfterScanner()
        {
            // When the application is already in the Measure state, the answer is yes without
            // consulting the preference or showing any dialog.
            if (Program.State == ApplicationStates.Measure) return true;
            else
            {
                if (Program.ManagerProfile.GoToMeasureAfterScanner == PreferenceStates.Prompt)
                {
                    DialogResult result = (DialogResult)MessageBox.Invoke(
                        MessageBox.ShowDialogDel, "¿Medir contador?", MessageBoxButtons.OKCancel);
                    return result == DialogResult.OK;
                }
                else if (Program.ManagerProfile.GoToMeasureAfterScanner == PreferenceStates.Allow)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Ask for preference update lecturas
        /// </summary>
        /// <returns></returns>
        public static bool AskUpdateLecturas()
        {
            // This method and the four Update* methods below it follow the three-way rule without
            // any informational box: any state other than Prompt or Allow returns false silently.
            if (Program.ManagerProfile.UpdateLecturas == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Actualizar Lecturas?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.UpdateLecturas == PreferenceStates.Allow)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ask for preference update contadores
        /// </summary>
        /// <returns></returns>
        public static bool AskUpdateContadores()
        {
            if (Program.ManagerProfile.UpdateContadores == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Actualizar Contadores?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.UpdateContadores == PreferenceStates.Allow)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ask for preference update operarios
        /// </summary>
        /// <returns></returns>
        public static bool AskUpdateOperarios()
        {
            if (Program.ManagerProfile.UpdateOperarios == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Actualizar Operarios?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.UpdateOperarios == PreferenceStates.Allow)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ask for preference update rutas
        /// </summary>
        /// <returns></returns>
        public static bool AskUpdateRutas()
        {
            if (Program.ManagerProfile.UpdateRutas == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Actualizar rutas?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.UpdateRutas == PreferenceStates.Allow)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ask for preference update ordenRutas
        /// </summary>
        /// <returns></returns>
        public static bool AskUpdateOrdenRutas()
        {
            if (Program.ManagerProfile.UpdateOrdenRutas == PreferenceStates.Prompt)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Actualizar OrdenRutas?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else if (Program.ManagerProfile.UpdateOrdenRutas == PreferenceStates.Allow)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ask for confirmation to cancel synchronization
        /// </summary>
        /// <returns></returns>
        public static bool AskCancelSynchronization()
        {
            // The question is asked only while a synchronization is running. Otherwise the answer
            // is false, since there is nothing to cancel.
            if (Program.ManagerSynchronization.Synchronizing)
            {
                DialogResult result = (DialogResult)MessageBox.Invoke(
                    MessageBox.ShowDialogDel, "¿Cancelar sincronización?", MessageBoxButtons.OKCancel);
                return result == DialogResult.OK;
            }
            else
                return false;
        }
        /// <summary>
        /// Restore default preferences confirmation
        /// </summary>
        /// <returns></returns>
        public static bool AskRestoreDefaultPreferences()
        {
            // There is no preference check: the user is always asked, and only OK counts as
            // consent.
            DialogResult result = (DialogResult)MessageBox.Invoke(
                MessageBox.ShowDialogDel, "¿Restaurar valores por defecto?", MessageBoxButtons.OKCancel);
            return result == DialogResult.OK;
        }
        #endregion
        #endregion
        #region SIP
        [DllImport("coredll.dll")]
        private static extern void SipShowIM(uint dwFlag);

        /// <summary>
        /// Shows Soft Input Panel
        /// </summary>
        public static void ShowSIP()
        {
        }
        /// <summary>
        /// Hides Soft Input Panel
        /// </summary>
        public static void HideSIP()
        {
        }

        #endregion
        #endregion
        /// <summary>
        /// Static class for font management
        /// </summary>
        public static class Fonts
        {
            #region Variables
            #region Regular
            /// <summary>
            /// Each field stays null until its property is first read, and then holds the single
            /// shared Font for that family, size and style. Because every caller receives the same
            /// instance, disposing a returned font would leave the cached one disposed for all
            /// later callers. Sizes are given in points, which is the default unit of this Font
            /// constructor.
            /// </summary>
            private static Font arial10 = null;
            private static Font arial12 = null;
            private static Font arial14 = null;
            private static Font arial10Bold = null;
            private static Font arial10StrikeOut = null;
            private static Font arial12Bold = null;
            private static Font arial14Bold = null;
            private static Font arial20;
            private static Font arial20Bold;
            private static Font courier10 = null;
            private static Font courier12 = null;
            private static Font courier10Bold = null;
            private static Font courier12Bold = null;
            private static Font lucidaSans10 = null;
            private static Font lucidaSans12 = null;
            private static Font lucidaSans10Bold = null;
            private static Font lucidaSans12Bold = null;
            private static Font lucidaSans14Bold = null;
            private static Font tahoma9 = null;
            private static Font tahoma9Bold = null;
            private static Font tahoma10Bold = null;
            private static Font tahoma12Bold = null;
            private static Font tahoma14Bold = null;
            private static Font tahoma20Bold;
            #endregion Regular
            #endregion Variables
            #region Public
            #region Arial
            /// <summary>
            /// Gets an Arial 10
            /// </summary>
            public static Font Arial10
            {
                get
                {
                    // Created on the first read and returned unchanged afterwards. Every property
                    // in this class works the same way and differs only in family, size and style.
                    if (arial10 == null)
                        arial10 = new Font("Arial", 10, FontStyle.Regular);
                    return arial10;
                }
            }
            /// <summary>
            /// Gets an Arial 12
            /// </summary>
            public static Font Arial12
            {
                get
                {
                    if (arial12 == null)
                        arial12 = new Font("Arial", 12, FontStyle.Regular);
                    return arial12;
                }
            }
            /// <summary>
            /// Gets an Arial 14
            /// </summary>
            public static Font Arial14
            {
                get
                {
                    if (arial14 == null)
                        arial14 = new Font("Arial", 14, FontStyle.Regular);
                    return arial14;
                }
            }
            /// <summary>
            /// Gets an Arial 10 bold
            /// </summary>
            public static Font Arial10Bold
            {
                get
                {
                    if (arial10Bold == null)
                        arial10Bold = new Font("Arial", 10, FontStyle.Bold);
                    return arial10Bold;
                }
            }
            /// <summary>
            /// Gets an Arial 10 strike out
            /// </summary>
            public static Font Arial10StrikeOut
            {
                get
                {
                    // This is the only style in the class other than Regular and Bold. It is used
                    // for text drawn with a line through it.
                    if (arial10StrikeOut == null)
                        arial10StrikeOut = new Font("Arial", 10, FontStyle.Strikeout);
                    return arial10StrikeOut;
                }
            }
            /// <summary>
            /// Gets an Arial 12 bold
            /// </summary>
            public static Font Arial12Bold
            {
                get
                {
                    if (arial12Bold == null)
                        arial12Bold = new Font("Arial", 12, FontStyle.Bold);
                    return arial12Bold;
                }
            }
            /// <summary>
            /// Gets an Arial 14 bold
            /// </summary>
            public static Font Arial14Bold
            {
                get
                {
                    if (arial14Bold == null)
                        arial14Bold = new Font("Arial", 14, FontStyle.Bold);
                    return arial14Bold;
                }
            }
            /// <summary>
            /// Gets an Arial 20
            /// </summary>
            public static Font Arial20
            {
                get 
                {
                    if (arial20 == null)
                        arial20 = new Font("Arial", 20, FontStyle.Regular);
                    return arial20;
                }
            }
            /// <summary>
            /// Gets an Arial 20 bold
            /// </summary>
            public static Font Arial20Bold
            {
                get
                {
                    if (arial20Bold == null)
                        arial20Bold = new Font("Arial", 20, FontStyle.Bold);
                    return arial20Bold;
                }
            }
            #endregion
            #region Courier
            /// <summary>
            /// Gets a Courier 10
            /// </summary>
            public static Font Courier10
            {
                get
                {
                    // The family is requested by name, and the Font constructor resolves that name
                    // against the fonts installed on the device when the font is first created.
                    if (courier10 == null)
                        courier10 = new Font("Courier", 10, FontStyle.Regular);
                    return courier10;
                }
            }
            /// <summary>
            /// Gets a Courier 12
            /// </summary>
            public static Font Courier12
            {
                get
                {
                    if (courier12 == null)
                        courier12 = new Font("Courier", 12, FontStyle.Regular);
                    return courier12;
                }
            }
            /// <summary>
            /// Gets a Courier 10 bold
            /// </summary>
            public static Font Courier10Bold
            {
                get
                {
                    if (courier10Bold == null)
                        courier10Bold = new Font("Courier", 10, FontStyle.Bold);
                    return courier10Bold;
                }
            }
            /// <summary>
            /// Gets a Courier 12 bold
            /// </summary>
            public static Font Courier12Bold
            {
                get
                {
                    if (courier12Bold == null)
                        courier12Bold = new Font("Courier", 12, FontStyle.Bold);
                    return courier12Bold;
                }
            }
            #endregion
            #region LucidaSans
            /// <summary>
            /// Gets a Lucida Sans 10
            /// </summary>
            public static Font LucidaSans10
            {
                get
                {
                    if (lucidaSans10 == null)
                        lucidaSans10 = new Font("Lucida Sans", 10, FontStyle.Regular);
                    return lucidaSans10;
                }
            }
            /// <summary>
            /// Gets a Lucida Sans 12
            /// </summary>
            public static Font LucidaSans12
            {
                get
                {
                    if (lucidaSans12 == null)
                        lucidaSans12 = new Font("Lucida Sans", 12, FontStyle.Regular);
                    return lucidaSans12;
                }
            }
            /// <summary>
            /// Gets a Lucida Sans 10 bold
            /// </summary>
            public static Font LucidaSans10Bold
            {
                get
                {
                    if (lucidaSans10Bold == null)
                        lucidaSans10Bold = new Font("Lucida Sans", 10, FontStyle.Bold);
                    return lucidaSans10Bold;
                }
            }
            /// <summary>
            /// Gets a Lucida Sans 12 bold
            /// </summary>
            public static Font LucidaSans12Bold
            {
                get
                {
                    if (lucidaSans12Bold == null)
                        lucidaSans12Bold = new Font("Lucida Sans", 12, FontStyle.Bold);
                    return lucidaSans12Bold;
                }
            }
            /// <summary>
            /// Gets a Lucida Sans 14 bold
            /// </summary>
            public static Font LucidaSans14Bold
            {
                get
                {
                    if (lucidaSans14Bold == null)
                        lucidaSans14Bold = new Font("Lucida Sans", 14, FontStyle.Bold);
                    return lucidaSans14Bold;
                }
            }
            #endregion
            #region Tahoma
            /// <summary>
            /// Gets a Tahoma 9
            /// </summary>
            public static Font Tahoma9
            {
                get
                {
                    // This is the only regular, non-bold Tahoma size cached here. The other Tahoma
                    // properties are all bold.
                    if (tahoma9 == null)
                        tahoma9 = new Font("Tahoma", 9, FontStyle.Regular);
                    return tahoma9;
                }
            }
            /// <summary>
            /// Gets a Tahoma 9 bold
            /// </summary>
            public static Font Tahoma9Bold
            {
                get
                {
                    if (tahoma9Bold == null)
                        tahoma9Bold = new Font("Tahoma", 9, FontStyle.Bold);
                    return tahoma9Bold;
                }
            }
            /// <summary>
            /// Gets a Tahoma 10 bold
            /// </summary>
            public static Font Tahoma10Bold
            {
                get
                {
                    if (tahoma10Bold == null)
                        tahoma10Bold = new Font("Tahoma", 10, FontStyle.Bold);
                    return tahoma10Bold;
                }
            }
            /// <summary>
            /// Gets a Tahoma 12 bold
            /// </summary>
            public static Font Tahoma12Bold
            {
                get
                {
                    if (tahoma12Bold == null)
                        tahoma12Bold = new Font("Tahoma", 12, FontStyle.Bold);
                    return tahoma12Bold;
                }
            }
            /// <summary>
            /// Gets a Tahoma 14 bold
            /// </summary>
            public static Font Tahoma14Bold
            {
                get
                {
                    if (tahoma14Bold == null)
                        tahoma14Bold = new Font("Tahoma", 14, FontStyle.Bold);
                    return tahoma14Bold;
                }
            }
            /// <summary>
            /// Gets a Tahoma 20 bold
            /// </summary>
            public static Font Tahoma20Bold
            {
                get
                {
                    // This is the largest font in the class, matched in size only by the two Arial
                    // 20 fonts.
                    if (tahoma20Bold == null)
                        tahoma20Bold = new Font("Tahoma", 20, FontStyle.Bold);
                    return tahoma20Bold;
                }
            }
            #endregion
            #endregion Public
        }
    }
}
