/*
 * Drives the game's scripts from the console in place of a Unity player. The static constructor
 * points Engine.BuildScene at a builder that first makes the persistent object and then runs the
 * escenas entry for the scene. That entry creates GameObjects with Pieza and Solido and fills the
 * scripts' fields as a scene file would. Main reads standard input until it ends and hands each
 * line to Ejecutar. Ejecutar loads scenes, steps frames, feeds input, and reads, writes or calls
 * members by reflection through "object.Component.member" paths. A failing command prints one
 * error line and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The start: does the engine's part. Builds each screen's objects in code, as its scene would,
/// and runs frames on the commands typed, one a line.
/// </summary>
public static class Inicio
{
    // Lugares por defecto de los controles táctiles, los mismos en "Opciones" y en el nivel.
    static readonly Vector3 posJoystick = new Vector3(-6, -3), posJump = new Vector3(5, -3), posAttack = new Vector3(7, -3);

    /// <summary>
    /// Keyed by scene name; the load command accepts only these keys. A name that is missing here
    /// but reaches BuildScene another way, such as Application.LoadLevel from a script, throws
    /// KeyNotFoundException at the lookup in the static constructor.
    /// </summary>
    static readonly Dictionary<string, Action> escenas = new Dictionary<string, Action>
    {
        ["menu"] = () =>
        {
            var campo = Pieza<InputField>("NombreJugador");
            campo.gameObject.AddComponent<NombreJugador>().playerName = campo;
            Pieza<Text>("titulo").gameObject.AddComponent<LocalizedText>().localizedKey = "menu.jugar";
            Pieza<AudioSource>("musica").gameObject.AddComponent<OnLoadPlaySound>().sound = Clip("menu");
        },
        ["OpcionesGenerales"] = () =>
        {
            var o = Pieza<OpcionesGenerales>("OpcionesGenerales");
            o.volMusGO = Pieza<Slider>("volMus").gameObject;
            o.volFXGO = Pieza<Slider>("volFX").gameObject;
            o.useJoystickGO = Pieza<Toggle>("useJoystick").gameObject;
            o.muteAllGO = Pieza<Toggle>("muteAll").gameObject;
            o.volMusTXT = Pieza<Text>("volMusTXT");
            o.volFXTXT = Pieza<Text>("volFXTXT");
            o.changeJoyPosTXT = Pieza<Text>("changeJoyPosTXT");
            o.volMusBG = Pieza<Image>("volMusBG");
            o.volMusFill = Pieza<Image>("volMusFill");
            o.volMusHandle = Pieza<Image>("volMusHandle");
            o.volFXBG = Pieza<Image>("volFXBG");
            o.volFXFill = Pieza<Image>("volFXFill");
            o.volFXHandle = Pieza<Image>("volFXHandle");
            o.changeJoyPosBTN = Pieza<Button>("changeJoyPosBTN");
        },
        ["Opciones"] = () =>
        {
            var o = Pieza<Opciones>("Opciones");
            o.joystickOptPosGO = Pieza<Image>("joystick", posJoystick);
            o.jumpOptPosGO = Pieza<Image>("saltar", posJump);
            o.attackOptPosGO = Pieza<Image>("atacar", posAttack);
            o.cam1 = Pieza<Camera>("camara");
        },
        ["1-1"] = Nivel,
        ["Puntuacion"] = () =>
        {
            Pieza<Text>("subtotal").gameObject.AddComponent<PuntuacionSubtotal>();
            Pieza<Text>("tiempo").gameObject.AddComponent<TiempoRestante>();
            Pieza<Text>("vidas").gameObject.AddComponent<VidasRestantes>();
            Pieza<Text>("total").gameObject.AddComponent<TotalPuntos>();
        },
        ["Final"] = () =>
        {
            Pieza<Text>("puntuacion").gameObject.AddComponent<PuntuacionFinal>();
            Pieza<Text>("nombre").gameObject.AddComponent<NombreJugadorHighscores>();
        },
        ["Game_Over"] = () => Pieza<ResetVidas>("reset"),
    };

    /// <summary>
    /// Runs before Main, which is a member of this class, so BuildScene is set before any command
    /// loads a scene.
    /// </summary>
    static Inicio()
    {
        // Toda escena lleva el objeto persistente: cualquiera puede ser la primera que se carga.
        Engine.BuildScene = nombre =>
        {
            Pieza<NoDestruirAlCargar>("Persistente").gameObject.tag = "Persistente";
            // Engine.Load calls Awake and Start for everything built here only after this returns,
            // so every field the builders set is already in place.
            escenas[nombre]();
            Console.WriteLine("escena " + nombre);
        };
    }

    static void Nivel()
    {
        var vidas = Pieza<Text>("vidas");
        vidas.text = "3";
        var hamburguesas = Pieza<Text>("hamburguesas");
        hamburguesas.text = "5";
        Pieza<Text>("NumPuntos").text = "0";
        // Spans, from centre ± size/2: suelo covers x -10..10, y -1..0, so the floor's top is y 0;
        // pared covers x 10..11, y -1..9; techo covers x -7..-3, y 3..4. None is a trigger, so
        // Controller2D stops the player at each.
        Solido("suelo", new Vector3(0, -0.5f), new Vector2(20, 1));
        Solido("pared", new Vector3(10.5f, 4), new Vector2(1, 10));
        Solido("techo", new Vector3(-5, 3.5f), new Vector2(4, 1));

        // Engine.Prefab takes the template out of the scene list, so it gets no messages and Find
        // misses it; Instantiate's copies are new GameObjects and do join the scene.
        GameObject bala = Engine.Prefab("hamburguesa");
        bala.AddComponent<Rigidbody2D>();
        bala.AddComponent<projectileController>().burgerSpeed = 10;

        // A 1 by 1 box at (0, 0.5) spans y 0..1, so the player starts on the floor's top;
        // Controller2D's Awake finds this collider with GetComponent.
        var cuerpo = Solido("Player", new Vector3(0, 0.5f), new Vector2(1, 1));
        cuerpo.gameObject.tag = "Player";
        GameObject jugador = cuerpo.gameObject;
        jugador.AddComponent<Controller2D>();
        jugador.AddComponent<AudioSource>();
        var p = jugador.AddComponent<Player>();
        p.animatorPlayer = jugador.AddComponent<Animator>();
        p.vidas_texto = vidas;
        p.hamburgesasActuales = hamburguesas;
        p.gunTip = jugador.transform;
        p.bullet = bala;
        p.wallJumpClimb = new Vector2(7.5f, 16);
        p.wallJumpOff = new Vector2(8.5f, 7);
        p.wallLeap = new Vector2(18, 17);
        p.jumpSound = Clip("salto");
        p.playerDeath = Clip("muerte");
        p.sinMunicion = Clip("sin-hamburguesas");
        p.lanzaHamb = Clip("hamburguesa-lanzada");
        p.attackSound = Clip("ataque");

        var mensaje = Pieza<Text>("checkpoint-texto");
        mensaje.gameObject.SetActive(false);
        // Spans x 4.5..5.5, y 0..2. Because it is a trigger, Controller2D passes through it, and
        // Engine.Triggers sends OnTriggerEnter2D to its scripts when the player's box overlaps it.
        // The overlap test is strict, so a player at its start height enters once its centre x
        // passes 4.0.
        var pirulo = Solido("pirulo-guardado-alto", new Vector3(5, 1), new Vector2(1, 2));
        pirulo.isTrigger = true;
        pirulo.gameObject.AddComponent<AudioSource>();
        var checkpoint = pirulo.gameObject.AddComponent<PiruloCheckpoint>();
        checkpoint.piruloCheckpoint = mensaje.gameObject;
        checkpoint.playerPos = jugador;
        checkpoint.checkPointReached = Clip("checkpoint");

        // Not a trigger, so it blocks the player: walking left from the start, the player's left
        // edge stops at x -2.5, with its centre at -2. Its Rigidbody2D starts at zero velocity, so
        // Engine.Frame moves it only once a script gives it some.
        var arbusto = Solido("arbusto", new Vector3(-3, 1), new Vector2(1, 2)).gameObject;
        arbusto.AddComponent<Rigidbody2D>();
        arbusto.AddComponent<SpriteRenderer>();
        arbusto.AddComponent<SemiTransparent>();

        Pieza<Canvas>("controles-tactiles").gameObject.AddComponent<TouchCtrlIsEnabled>();
        Pieza<PosJoystick>("joystick", posJoystick);
        Pieza<PosJump>("saltar", posJump);
        Pieza<PosAttack>("atacar", posAttack);
    }

    /// <summary>
    /// Each call makes a new GameObject, which Engine lists as it is created, at posicion (the
    /// origin by default) with one T added. Engine.Find returns the first object with a given name,
    /// so show and set reach the earliest of any namesakes.
    /// </summary>
    static T Pieza<T>(string nombre, Vector3 posicion = default) where T : Component, new()
    {
        var g = new GameObject(nombre);
        g.transform.position = posicion;
        return g.AddComponent<T>();
    }

    static BoxCollider2D Solido(string nombre, Vector3 posicion, Vector2 tamaño)
    {
        var caja = Pieza<BoxCollider2D>(nombre, posicion);
        caja.size = tamaño;
        return caja;
    }

    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    public static void Main(string[] args)
    {
        // Changing the path also drops the prefs already read, so later reads load them from the
        // new file.
        if (args.Length > 0) PlayerPrefs.path = args[0];
        string linea;
        while ((linea = Console.ReadLine()) != null) Ejecutar(linea);
    }

    /// <summary>
    /// Runs one command; what it shows is printed, and an error is one line.
    /// </summary>
    public static void Ejecutar(string linea)
    {
        // At most three parts, so the third keeps its spaces: "set a.B.c 1 2 3" gives p[2] = "1 2
        // 3", which Valor reads as a Vector3. A blank line is ignored; a missing part throws
        // IndexOutOfRangeException, which the catch prints.
        string[] p = linea.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (p.Length == 0) return;
        try
        {
            switch (p[0])
            {
                case "load":
                    if (!escenas.ContainsKey(p[1])) throw new ArgumentException("no hay escena " + p[1]);
                    Engine.Load(p[1]);
                    break;
                case "frames":
                    for (int i = int.Parse(p[1]); i > 0; i--) Engine.Frame();
                    break;
                case "axis": Input.SetAxis(p[1], (float)Valor(p[2], typeof(float))); break;
                case "press": Input.Press(p[1]); break;
                case "touch":
                    if (p.Length > 2) CrossPlatformInputManager.SetAxis(p[1], (float)Valor(p[2], typeof(float)));
                    else CrossPlatformInputManager.SetButtonDown(p[1]);
                    break;
                case "set":
                {
                    object destino = Destino(p[1], out string nombre);
                    MemberInfo m = Miembro(destino, nombre);
                    if (m is FieldInfo f) f.SetValue(destino, Valor(p[2], f.FieldType));
                    else ((PropertyInfo)m).SetValue(destino, Valor(p[2], ((PropertyInfo)m).PropertyType));
                    break;
                }
                case "call":
                {
                    object destino = Destino(p[1], out string nombre);
                    MethodInfo m = (Miembro(destino, nombre) as MethodInfo) ?? throw new ArgumentException("no hay método " + nombre);
                    // Every parameter gets the same text converted to its own type, so "call a.B.m
                    // 5" passes 5 to each. Without p[2], a string parameter gets null and a
                    // value-type parameter throws before the call.
                    object[] argumentos = m.GetParameters().Select(a => Valor(p.ElementAtOrDefault(2), a.ParameterType)).ToArray();
                    // DoNotWrapExceptions lets the method's own exception reach the catch, so its
                    // message prints instead of a TargetInvocationException's.
                    object vuelta = m.Invoke(destino, BindingFlags.DoNotWrapExceptions, null, argumentos, null);
                    if (m.ReturnType != typeof(void)) Console.WriteLine(p[1] + " = " + Texto(vuelta));
                    break;
                }
                case "show":
                {
                    object destino = Destino(p[1], out string nombre);
                    Console.WriteLine(p[1] + " = " + Texto(Leer(destino, nombre)));
                    break;
                }
                case "pref": Console.WriteLine(p[1] + " = " + PlayerPrefs.GetString(p[1])); break;
                case "language": LanguageManager.Instance.ChangeLanguage(p[1]); break;
                case "quit": Engine.Quit(); break;
                default: throw new ArgumentException("no hay comando " + p[0]);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    // "objeto.Componente.miembro[.miembro…]": el objeto por su nombre, activo o no; el componente
    // por su tipo. Devuelve lo que tiene el último miembro.
    static object Destino(string ruta, out string ultimo)
    {
        // Example: "Player.Player.gunTip.position" finds the object Player (inactive ones too) and
        // its component whose type is named Player. It then reads that component's gunTip and
        // returns it with ultimo = "position". Fewer than three parts throw before any lookup.
        string[] partes = ruta.Split('.');
        if (partes.Length < 3) throw new ArgumentException("se espera objeto.Componente.miembro");
        GameObject g = Engine.Find(partes[0]) ?? throw new ArgumentException("no hay objeto " + partes[0]);
        object o = g.GetComponent(partes[1]) ?? throw new ArgumentException("no hay " + partes[1] + " en " + partes[0]);
        for (int i = 2; i < partes.Length - 1; i++) o = Leer(o, partes[i]);
        ultimo = partes[^1];
        return o;
    }

    /// <summary>
    /// With several members of one name, such as overloads, the first that reflection lists is
    /// used.
    /// </summary>
    static MemberInfo Miembro(object o, string nombre) =>
        o.GetType().GetMember(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault()
        ?? throw new ArgumentException("no hay miembro " + nombre);

    static object Leer(object o, string nombre) => Miembro(o, nombre) switch
    {
        FieldInfo f => f.GetValue(o),
        PropertyInfo pr => pr.GetValue(o),
        _ => throw new ArgumentException(nombre + " no es un valor"),
    };

    // Un Vector3 se escribe "x y z" o "x,y,z".
    static object Valor(string texto, Type tipo)
    {
        if (tipo == typeof(string)) return texto;
        if (tipo != typeof(Vector3)) return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
        // Spaces and commas both separate: "1 2" gives (1, 2, 0) and "1,2,3" gives (1, 2, 3); a
        // single number throws IndexOutOfRangeException.
        float[] v = texto.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v.ElementAtOrDefault(2));
    }

    static string Texto(object valor) => Convert.ToString(valor, CultureInfo.InvariantCulture);
}
