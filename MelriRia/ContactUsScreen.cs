/*
 * Runs a support contact form with name, email and message fields. Pressing the support button
 * validates the fields in that order and flags only the first failing one. A valid form is posted
 * to the server along with the app logs. Each frame, Update clears the error state of whichever
 * field has focus, lifts the window while the message is edited, and refreshes the character
 * counter. Update's window movement needs onFinishSlideInSetLocation to have recorded the resting
 * position first. Both the support and close paths report analytics events.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace MelriRia {
    [RequireComponent(typeof(Screen))]
    public class ContactUsScreen : MonoBehaviour, IBackButtonListener {
        public tk2dUIItem supportButton;
        public tk2dUIItem closeButton;
    
        public tk2dTextMesh characterCounter;

        public tk2dUITextInput textinputName;
        public tk2dUITextInput textinputEmail;
        public tk2dUITextInput textinputContent;

        public GameObject nameInstructions;
        public GameObject emailInsturctions;
        public GameObject messageInstructions;

        /// <summary>
        /// These are cached in Start from the instruction objects. They stay null when an object
        /// has no tk2dTextMesh, and the enable helpers then never show that instruction.
        /// </summary>
        private tk2dTextMesh nameInstructionsText;
        private tk2dTextMesh emailInsturctionsText;
        private tk2dTextMesh messageInstructionsText;

        public GameObject graphicsLayer;
        Screen screen;

        /// <summary>
        /// This is the graphics layer's position once the slide-in has finished. Update offsets the
        /// window from this point.
        /// </summary>
        private Vector3 startLocation;

        /// <summary>
        /// Stays false until the screen reports that its slide-in is done. Update does not move the
        /// window before then, so it never pins a window that is still sliding.
        /// </summary>
        private bool MoveWindow;

        /// <summary>
        /// When set, a failed check also turns the instruction text red, not only the field's
        /// unselected sprite.
        /// </summary>
        public bool ShouldColorInvalidText;

        /// <summary>
        /// When set, focusing one field re-shows the instructions of the other fields that are
        /// still empty.
        /// </summary>
        public bool ShouldShowInstructionOnOutOfFocus;

        public string resourceTag;
        public eContactUsContext context;
        private IPlayer player;

        public delegate void onSupportDelegate(string Name, string Email, string Message);

        void Start() {
            screen = GetComponent<Screen>();
            supportButton.OnClick += new System.Action(onSupport);
            closeButton.OnClick += new System.Action(onCloseButton);
            // The resting position can only be read after the slide-in animation ends, so it is
            // captured in this callback rather than here.
            screen.onFinishSlideIn += onFinishSlideInSetLocation;

            AnalyticsManager.sharedManager().reportEventWithStandardParameters("CONTACT_US_IMPRESSION", new System.Collections.Generic.Dictionary<string, string> { 
                { "placement", context.ToString() }
            });

            nameInstructionsText = nameInstructions.GetComponent<tk2dTextMesh>();
            emailInsturctionsText = emailInsturctions.GetComponent<tk2dTextMesh>();
            messageInstructionsText = messageInstructions.GetComponent<tk2dTextMesh>();
        }

        /// <summary>
        /// Stores the player that onSupport later passes to the standard request builder. Call this
        /// before the form is sent.
        /// </summary>
        public void setSupportFormData(IPlayer player) {
            this.player = player;
        }

        private void onFinishSlideInSetLocation() {
            MoveWindow = true;
            startLocation = graphicsLayer.transform.position;
        }

        /// <summary>
        /// Blocks a second submission while a request is in flight. It becomes false when a valid
        /// form is sent, and only the failure callback sets it back to true.
        /// </summary>
        private bool canSend = true;

        private void onSupport() {
            // Only the first invalid field is flagged on each press. For example, an empty name
            // with a bad email shows just the name error until the name is filled in.
            if (canSend) {
                if (string.Empty.Equals(textinputName.Text)) {
                    if (textinputName.unSelectedStateGO != null) {
                        textinputName.unSelectedStateGO.GetComponent<SpriteRenderer>().color = Color.red;
                    }
                    nameInstructions.SetActive(true);
                    if (ShouldColorInvalidText && nameInstructionsText != null) {
                        nameInstructionsText.color = Color.red;
                    }
                } else if (string.Empty.Equals(textinputEmail.Text) || !Regex.Match(textinputEmail.Text, @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.IgnoreCase).Success) {
                    if (textinputEmail.unSelectedStateGO != null) {
                        textinputEmail.unSelectedStateGO.GetComponent<SpriteRenderer>().color = Color.red;
                    }
                    emailInsturctions.SetActive(true);
                    if (ShouldColorInvalidText && emailInsturctionsText != null) {
                        emailInsturctionsText.color = Color.red;
                    }
                    // A rejected email is cleared, so the field is empty when the user returns to
                    // it.
                    textinputEmail.Text = string.Empty;
                } else if (string.Empty.Equals(textinputContent.Text)) {
                    if (textinputContent.unSelectedStateGO != null) {
                        textinputContent.unSelectedStateGO.GetComponent<SpriteRenderer>().color = Color.red;
                    }
                    messageInstructions.SetActive(true);
                    if (ShouldColorInvalidText && messageInstructionsText != null) {
                        messageInstructionsText.color = Color.red;
                    }
                } else {
              
                    // Cleared before the request goes out, so repeated taps while it is pending
                    // hit the warning branch.
                    canSend = false;
                    onSupport(textinputName.Text, textinputEmail.Text, textinputContent.Text);
                }
            } else {
                LogManager.sharedManager.LogWarnning("User tried to send contact form more than once, ignoring. ");
            }
        }

        /// <summary>
        /// Shows a loading indicator and posts the form fields together with the current log text.
        /// On success the screen closes. On failure sending is re-enabled and an alert is shown.
        /// </summary>
        private void onSupport(string Name, string Email, string Message) {
            LoadingManager.sharedManager().startLoading(20, "sending...", null);
            ServerRequest request = Reporter.getStandardServerRequestWithParameters(player, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "logs", LogManager.sharedManager.getLogsAsString() },
                    { "name", Name },
                    { "email", Email },
                    { "message", Message }
                });

            request.sendRequest("send_form_email.php",
                delegate (ServerResponse www) {
                    LogManager.sharedManager.Log("Successfully sent support form. ");
                    LoadingManager.sharedManager().stopLoading();
                    screen.Close();

                },
                delegate (ServerResponse www) {
                    LoadingManager.sharedManager().stopLoading();
                    canSend = true;
                    LogManager.sharedManager.LogError("Failed to send support form: " + www.error);
                    DialogManager.sharedManager().displayAlert("Error Sending Support Form",
                                                               "Oops!\nPlease check your internet\nconnection.",
                                                               "Okay",
                                                               resourceTag);
                }
                );

            // This interaction event is reported as soon as the request is dispatched, whatever
            // the server later answers.
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("CONTACT_US_INTERACTION", new System.Collections.Generic.Dictionary<string, string>() {
                { "decision", "contact us" }
            });
        }

        private void onCloseButton() {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("CONTACT_US_INTERACTION", new System.Collections.Generic.Dictionary<string, string>() {
                { "decision", "close" }
            });

            onClose();
        }

        private void onClose() {
            screen.Close();
        }


        void Update() {
            if (textinputContent.IsFocus && MoveWindow) {
                // Integer division lifts the window 45 units for every full 30 characters. A
                // 65-character message gives 65 / 30 = 2, so the window sits 90 units above its
                // start.
                graphicsLayer.transform.position = startLocation + new Vector3(0, textinputContent.Text.Length / 30 * 45);
            } else if (MoveWindow) {
                graphicsLayer.transform.position = startLocation;
            }

            // Focusing a field resets its red tint to white and hides its own instruction. This
            // undoes whatever onSupport flagged.
            if (textinputName.IsFocus) {
                if (textinputName.unSelectedStateGO != null) {
                    textinputName.unSelectedStateGO.GetComponent<SpriteRenderer>().color = Color.white;
                }
                if (ShouldShowInstructionOnOutOfFocus) {
                    enableEmailInsturction();
                    enableMessageInsturction();
                }
                nameInstructions.SetActive(false);
            }
            if (textinputEmail.IsFocus) {
                if (textinputEmail.unSelectedStateGO != null) {
                    textinputEmail.unSelectedStateGO.GetComponent<SpriteRenderer>().color = Color.white;
                }
                if (ShouldShowInstructionOnOutOfFocus) {
                    enableNameInsturction();
                    enableMessageInsturction();
                }
                emailInsturctions.SetActive(false);
            }

            if (textinputContent.IsFocus) {
                if (textinputContent.unSelectedStateGO != null) {
                    textinputContent.unSelectedStateGO.GetComponent<SpriteRenderer>().color = Color.white;
                }
                if (ShouldShowInstructionOnOutOfFocus) {
                    enableNameInsturction();
                    enableEmailInsturction();
                }
                messageInstructions.SetActive(false);
            }

            // Rebuilt every frame, for example "12/200" followed by "Characters" on the next line.
            characterCounter.text = textinputContent.Text.Length + "/" + textinputContent.maxCharacterLength + "\nCharacters";
        }

        /// <summary>
        /// Simulating the click sends the back button down the same path as the close button,
        /// including its analytics event.
        /// </summary>
        public void onBackButtonPress() {
            closeButton.SimulateClick();
        }

        /// <summary>
        /// Re-shows the email hint only while the field is empty. The same pattern is used for the
        /// name and message hints below.
        /// </summary>
        private void enableEmailInsturction() {
            if (textinputEmail.Text == string.Empty && emailInsturctionsText != null) {
                emailInsturctions.SetActive(true);
            }
        }

        private void enableNameInsturction() {
            if (textinputName.Text == string.Empty && nameInstructionsText != null) {
                nameInstructions.SetActive(true);
            }
        }

        private void enableMessageInsturction() {
            if (textinputContent.Text == string.Empty && messageInstructionsText != null) {
                messageInstructions.SetActive(true);
            }
        }
    }
}
