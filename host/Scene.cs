// The host does Unity's part: it builds what the Unity scene and its prefabs held (no scenes or prefabs exist
// in the first commit). One generic rule fills every unset serialized field of a script: a UI field gets a child
// object of its type named after the field, a list gets as many as the table says, a sprite a blank named
// placeholder; the table gives the rest (which fields are prefabs and with what script, list lengths, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace WundtsLab.Host
{
    /// <summary>
    /// The tables are keyed by field names as the scripts spell them. Any GameObject field whose
    /// name is a key of Prefabs gets that shared prefab, whatever script declares it.
    /// </summary>
    public static class Scene
    {
        /// <summary>Prefab field name -> script on the prefab's root (MainMenu's experiment fields among them).</summary>
        public static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
        {
            ["popUp"] = typeof(PopUp), ["popUpPause"] = typeof(PopPauseMenu), ["popUpGeneral"] = typeof(GeneralPopUpOptions),
            ["generalInformer"] = typeof(TestInfo), ["experimentScores"] = typeof(ResultsManager), ["keyBoard"] = typeof(KeyBoard),
            ["userMenu"] = typeof(ConfGeneral), ["profileObj"] = typeof(Profiler), ["label"] = typeof(LabelGenerator),
            ["setOfResult"] = typeof(ASetOfResult), ["notifyElement"] = typeof(NotifyElement),
            // Experiments (MainMenu field -> script)
            ["attentionalBlink"] = typeof(AttentionalBlink), ["changeDetection"] = typeof(ChangeDetection), ["simonEffect"] = typeof(SimonEffect), ["spatilCueing"] = typeof(SpatialCueing), ["stroopEffect"] = typeof(StroopEffect),
            ["apparentMotion"] = typeof(ApparentMotion), ["garnerInterference"] = typeof(GarnerInterference), ["muller_LyerIllusion"] = typeof(Muller_LyerIllusion), ["signalDetection"] = typeof(SignalDetection), ["visualSearch"] = typeof(VisualSearch),
            ["metacontrastMasking"] = typeof(MetacontrastMasking), ["modalityEffect"] = typeof(ModalityEffect), ["partialReport"] = typeof(PartialReport), ["suffixEffect"] = typeof(SuffixEffect),
            ["brown_Peterson"] = typeof(Brown_Peterson), ["positionError"] = typeof(PositionError), ["sternbergSearch"] = typeof(SternbergSearch),
            ["irrelevantSpeechEffect"] = typeof(IrrelevantSpeechEffect), ["memorySpan"] = typeof(MemorySpan), ["operationSpan"] = typeof(OperationSpan), ["phonologicalSimilarity"] = typeof(PhonologicalSimilarity),
            ["encodingSpecificity"] = typeof(EncodingSpecificity), ["levelsOfProcessing"] = typeof(LevelsOfProcessing), ["serialPosition"] = typeof(SerialPosition), ["vonRestorffEffect"] = typeof(VonRestorffEffect),
            ["falseMemory"] = typeof(MemorySpan), ["forgot_it_all_alongEffect"] = typeof(Forgot_it_all_alongEffect), ["remember_Know"] = typeof(Remember_Know),
            ["linkWordDemostration"] = typeof(LinkWordDemostration), ["mentalRotation"] = typeof(MentalRotation),
            ["categoricalPerception_Identification"] = typeof(CategoricalPerception_Identification), ["categoricalPerception_Discrimination"] = typeof(CategoricalPerception_Discrimination), ["lexicalDecision"] = typeof(LexicalDecision), ["wordSuperiority"] = typeof(WordSuperiority),
            ["absoluteIdentification"] = typeof(AbsoluteIdentification), ["implicitLearning"] = typeof(ImplicitLearning),
            ["decisionMaking"] = typeof(DecisionMaking), ["typicalReasoning"] = typeof(TypicalReasoning), ["riskyDecision"] = typeof(RiskyDecisions), ["montyHall"] = typeof(MontyHall),
            ["visualAcuity"] = typeof(VisualAcuity), ["astigmatism"] = typeof(Astigmatism), ["lightSensitivity"] = typeof(LightSensitivity), ["nearVision1"] = typeof(NearVision1), ["colorVision"] = typeof(ColorVision),
            ["audiometer"] = typeof(Oscillator), ["squareCircle"] = typeof(SquareCircle), ["blockAudiometro"] = typeof(BlockAudiometer),
        };

        /// <summary>"Script.field" (or "field") -> length of a list or array field.</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            // Attention, perception, sensory memory
            ["MetacontrastMasking.testComponents"] = 8, ["PartialReport.testTones"] = 3,

            // Short-term, working memory, memory process, metamemory, imagery
            ["PositionError.numeros"] = 9, ["SerialPosition.numeros"] = 9, ["VonRestorffEffect.numeros"] = 9,
            ["IrrelevantSpeechEffect.voces"] = 3, ["MentalRotation.imagenesDisponibles"] = 36,

            // Speech and language, concepts, judgement, visual sensation, audiometer
            ["CategoricalPerception_Identification.voces"] = 2, ["CategoricalPerception_Discrimination.voces"] = 2,
            ["AbsoluteIdentification.voces"] = 9, ["ColorVision.imagenesColorVision"] = 6, ["Oscillator.tools"] = 8,
        };

        /// <summary>GameObject fields that start inactive, as in the scene.</summary>
        public static readonly HashSet<string> Inactive = new HashSet<string>
        {
            "loginLogged", "seleccionLicencia", "formObj", "bloqueNotify", "groupCodePanel", "success", "loading", "error",
        };

        /// <summary>"Script.field" -> the panel field whose object holds it, as laid out in the scene.</summary>
        public static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
        {
            ["Login.correoIn2020"] = "panelLogin", ["Login.passwordIn2020"] = "panelLogin", ["Login.buttonLoginFirstTime"] = "panelLogin",
            ["Login.buttonLogginLogged"] = "loginLogged", ["Login.userNameLastName"] = "loginLogged",
            ["MainMenu.email"] = "formObj", ["MainMenu.password"] = "formObj", ["MainMenu.login"] = "formObj", ["MainMenu.register"] = "formObj",
        };

        /// <summary>"Script.field" -> names of a list's elements (so its length) or of a GameObject's children, as in the scene.</summary>
        public static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            ["ChangeDetection.imagenesDisponibles"] = "distractor," + Series("{0}", 1, 21) + "," + Series("{0} cambiada", 2, 20),
            ["SignalDetection.listaDeestimulos"] = Series("ruido {0}", 0, 8) + "," + Series("patrón {0}", 8, 15) + "," + Series("patrón marcado {0}", 15, 21),
            ["SpatialCueing.faces"] = "rostro pasivo,rostro activo", ["SquareCircle.shapes"] = "cuadrado,círculo",
            ["Muller_LyerIllusion.leftStimuli"] = "punta superior,punta inferior", ["Muller_LyerIllusion.rightStimuli"] = "punta superior,punta inferior",
            ["ModalityEffect.numeros"] = Digits, ["SuffixEffect.numeros"] = Digits, ["PartialReport.tonos"] = "tono grave,tono medio,tono agudo",
        };

        /// <summary>Prefab name -> extra components on its root.</summary>
        public static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
        {
            ["squareCircle"] = new[] { typeof(BoxCollider2D), typeof(CircleCollider2D) },
        };

        /// <summary>
        /// Nine names, so a list named with it gets nine elements.
        /// </summary>
        private const string Digits = "uno,dos,tres,cuatro,cinco,seis,siete,ocho,nueve";
        /// <summary>
        /// The end is exclusive: Series("{0}", 1, 21) gives "1" to "20", twenty names, so
        /// ChangeDetection.imagenesDisponibles gets 1 + 20 + 18 = 39 elements. Names are later
        /// split on commas, so a format must not produce one.
        /// </summary>
        private static string Series(string format, int from, int to) { return string.Join(",", Enumerable.Range(from, to - from).Select(i => string.Format(format, i))); }

        /// <summary>Prefab name -> names of key buttons under a field of it (the keyboard's keys).</summary>
        public static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            ["keyBoard.abcBlock"] = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ", ["keyBoard.numBlock"] = "0123456789",
        };

        /// <summary>
        /// Keyed by field name alone, so same-named fields on different scripts share one prefab
        /// object.
        /// </summary>
        private static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
        private static GameObject prefabRoot;

        public static GameObject Canvas { get; private set; }
        public static GameObject LoginObject { get; private set; }
        public static GameObject MainMenuObject { get; private set; }

        /// <summary>Builds the scene as the program starts: Login shown, the main menu hidden behind the licence.</summary>
        public static void Build()
        {
            // Build may run again: engine state and the prefab cache are cleared so nothing from
            // an earlier build is reused.
            Engine.Reset();
            built.Clear();
            // Templates sit under an inactive root, so they are never active in the hierarchy
            // themselves.
            prefabRoot = new GameObject("Prefabs");
            prefabRoot.SetActive(false);
            // The canvas stays inactive until every field is filled, then the whole tree is
            // switched on at once.
            Canvas = new GameObject("Canvas") { tag = "TestParent" };
            Canvas.SetActive(false);

            MainMenuObject = Child(Canvas, "MainMenu");
            MainMenuObject.tag = "MainMenu";
            MainMenuObject.SetActive(false);
            // Both scripts share the object; owner only picks Keys entries, so both use
            // "MainMenu".
            Fill(MainMenuObject.AddComponent<MainMenu>(), "MainMenu");
            Fill(MainMenuObject.AddComponent<ConfGeneral>(), "MainMenu");
            Child(MainMenuObject, "scrollModulos").AddComponent<Scrollbar>(); // the modules' scroll bar its arrow buttons move

            LoginObject = Child(Canvas, "Login");
            Login login = LoginObject.AddComponent<Login>();
            // Set before Fill, which leaves set fields alone, so Login points at the real main
            // menu instead of a new child.
            login.mainMenuElement = MainMenuObject;
            Fill(login, "Login");
            // seleccionLicencia was made by Fill and starts inactive, being listed in Inactive.
            LicenseManager licencia = login.seleccionLicencia.AddComponent<LicenseManager>();
            // Assigned before Fill for the same reason: Fill only fills what is still null.
            licencia.mainMenuWundts = MainMenuObject;
            licencia.panelLoginGeneral = LoginObject;
            licencia.seccionLogin = login.panelLogin;
            licencia.seccionTarjetasLicencia = login.seleccionLicencia;
            Fill(licencia, "seleccionLicencia");

            Canvas.SetActive(true);
        }

        /// <summary>Opens the main menu directly, as Login and LicenseManager leave the screen once a licence is granted
        /// (tests and tries only: no licence can be had here).</summary>
        public static void OpenMainMenu()
        {
            Login login = LoginObject.GetComponent<Login>();
            login.panelLogin.SetActive(false);
            login.seleccionLicencia.SetActive(false);
            MainMenuObject.SetActive(true);
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>The prefab of that field name, built once.</summary>
        public static GameObject Prefab(string field)
        {
            if (built.TryGetValue(field, out GameObject found)) return found;
            GameObject go = Child(prefabRoot, field);
            // Cached before Fill, so a field naming this same prefab gets this object back instead
            // of building it again without end.
            built[field] = go;
            go.AddComponent<Image>();
            go.AddComponent<Animation>();
            if (Extras.TryGetValue(field, out Type[] extras))
                foreach (Type t in extras) go.AddComponent(t);
            if (field == "userMenu") go.tag = "UserMenu";
            // The field must be a key of Prefabs; callers check with ContainsKey first.
            Component script = go.AddComponent(Prefabs[field]);
            Fill(script, field);
            return go;
        }

        /// <summary>The generic rule: every unset serialized field of the script gets what the scene would have given it.</summary>
        public static void Fill(Component script, string owner)
        {
            GameObject go = script.gameObject;
            string type = script.GetType().Name;
            // Only public instance fields; private serialized fields are not filled.
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Worked out per field: a field listed in Parents is built under that panel's
                // object, so the panel field must already hold an object when this one is reached,
                // or the parent is null.
                go = Parents.TryGetValue(type + "." + f.Name, out string panel) ? (GameObject)script.GetType().GetField(panel).GetValue(script) : script.gameObject;
                // Read-only fields and those declared by the engine's own types are left as they
                // are.
                if (f.IsInitOnly || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
                object value = f.GetValue(script);
                Type ft = f.FieldType;
                Type element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                string[] names = Names.TryGetValue(type + "." + f.Name, out string named) ? named.Split(',') : null;
                if (element != null)
                {
                    // A non-empty list is kept; an empty one counts as unset and is rebuilt.
                    if (value is IList existing && existing.Count > 0) continue;
                    // Length comes from "Script.field", then the bare field name, then the count
                    // of Names, else 0. MentalRotation.imagenesDisponibles gets 36;
                    // SignalDetection.listaDeestimulos gets 8 + 7 + 6 = 21 from its names.
                    if (!Lengths.TryGetValue(type + "." + f.Name, out int n) && !Lengths.TryGetValue(f.Name, out n)) n = names?.Length ?? 0;
                    // Elements the host cannot build, such as text or numbers, leave a list empty
                    // and an array as it is.
                    if (!Makes(element)) { if (value == null && !ft.IsArray) f.SetValue(script, Activator.CreateInstance(ft)); continue; }
                    IList list = ft.IsArray ? Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < n; i++)
                    {
                        // Unnamed elements are called after the field and index, as "numeros[0]".
                        object item = Make(go, element, names?[i] ?? f.Name + "[" + i + "]", owner);
                        if (ft.IsArray) list[i] = item; else list.Add(item);
                    }
                    f.SetValue(script, list);
                }
                else if (value == null && Makes(ft))
                {
                    // thisObject gets the object the fields sit on (or its panel) rather than a
                    // new child.
                    f.SetValue(script, f.Name == "thisObject" ? go : Make(go, ft, f.Name, owner));
                    // Here a Names entry lists child objects; the value is cast to GameObject, so
                    // such entries belong to GameObject fields only.
                    foreach (string child in names ?? new string[0]) Make((GameObject)f.GetValue(script), typeof(GameObject), child, owner);
                }
            }
        }

        private static bool Makes(Type t)
        {
            return t == typeof(GameObject) || t == typeof(Sprite) || typeof(Component).IsAssignableFrom(t);
        }

        private static object Make(GameObject parent, Type t, string name, string owner)
        {
            if (t == typeof(Sprite)) return new Sprite(name);
            if (t == typeof(GameObject) && Prefabs.ContainsKey(name)) return Prefab(name);
            if (t == typeof(Image) && Prefabs.ContainsKey(name)) return Prefab(name).GetComponent<Image>(); // a template cell (blockAudiometro)
            GameObject go = Child(parent, name);
            // Matched by name alone, whatever script owns the field.
            if (Inactive.Contains(name)) go.SetActive(false);
            go.AddComponent<Animation>();
            // The named sprite makes the object show as "[imagen name]" in the shell.
            if (t == typeof(GameObject)) go.AddComponent<Image>().sprite = new Sprite(name); // a panel or picture: a blank named placeholder
            if (t == typeof(Button) || t == typeof(InputField)) go.AddComponent<Image>();
            // owner is the prefab name here: "keyBoard.abcBlock" gets 27 buttons, one per letter
            // with Ñ; numBlock gets 10.
            if (Keys.TryGetValue(owner + "." + name, out string keys))
                foreach (char k in keys) Child(go, k.ToString()).AddComponent<Button>();
            if (t == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
            // Reuses a component added above, such as Animation, rather than adding a second.
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            // Nested scripts are filled in turn, with their own field name as owner.
            if (c is MonoBehaviour) Fill(c, name);
            return c;
        }
    }
}
