/*
 * Drives the game only through Inicio.Ejecutar text commands (load scenes, set and show fields,
 * call methods, advance frames, press keys) and checks what those commands print. The constructor
 * gives each test an isolated launch: it runs "quit", points PlayerPrefs at a new temp file,
 * captures the console in a StringWriter and releases any held horizontal input. Run returns only
 * the text printed by its own commands, and Show and Pref cut that down to the bare value. Dispose
 * deletes the temp prefs file, and the assembly attribute runs tests one at a time because the
 * engine state is shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// El estado del motor es global: las pruebas van de una en una.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing a player does, driven through the start's commands, then the rules
/// those rest on. Each starts a fresh launch with empty prefs in a file of its own.
/// </summary>
public class Trabajos : IDisposable
{
    /// <summary>
    /// Collects every line printed during one test and is never cleared, so Run slices it by
    /// position instead.
    /// </summary>
    readonly StringWriter salida = new StringWriter();

    /// <summary>
    /// The quit runs before anything else, so the new prefs file and the console capture only apply
    /// to this test's launch.
    /// </summary>
    public Trabajos()
    {
        Inicio.Ejecutar("quit");
        // GetTempFileName creates a new empty file, so every test starts with no prefs; Dispose
        // removes it.
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(salida);
        // Zeroes both the axis and the touch value so no horizontal input is held when a scene
        // loads.
        Run("axis Horizontal 0", "touch Horizontal 0");
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    // Lo que imprimen los comandos.
    string Run(params string[] comandos)
    {
        // Records the buffer length first, so a buffer that already holds 120 characters makes Run
        // return only what comes after index 120.
        int desde = salida.GetStringBuilder().Length;
        foreach (string c in comandos) Inicio.Ejecutar(c);
        return salida.ToString().Substring(desde);
    }

    /// <summary>
    /// Trims the printed line, then skips the echoed path plus three more characters so only the
    /// value is left.
    /// </summary>
    string Show(string ruta) => Run("show " + ruta).Trim().Substring(ruta.Length + 3);
    /// <summary>
    /// Skips the key plus two characters and trims again, so a key with no stored value comes back
    /// as "", which the tests compare against.
    /// </summary>
    string Pref(string clave) => Run("pref " + clave).Trim().Substring(clave.Length + 2).Trim();
    float X(string objeto) => float.Parse(Show(objeto + ".Transform.position.x"));
    float Y(string objeto) => float.Parse(Show(objeto + ".Transform.position.y"));

    [Fact]
    public void Persistente_sobrevive_y_la_copia_se_destruye()
    {
        // Lives set while in the menu are still there after loading 1-1, which shows the same
        // object crossed the scene change.
        Run("load menu", "set Persistente.NoDestruirAlCargar.vidasRestantes 1", "load 1-1");
        Assert.Equal("1", Show("Persistente.NoDestruirAlCargar.vidasRestantes"));
        // A null result after Destroy shows no second object tagged Persistente is left alive.
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Persistente"));
        Assert.Null(GameObject.FindGameObjectWithTag("Persistente"));

        // La copia no vuelve a escribir los volúmenes que Reset quitó.
        Run("load OpcionesGenerales", "call OpcionesGenerales.OpcionesGenerales.resetOptions true", "load menu");
        // After the reset and a menu reload, volFX is still absent, so the persistent object did
        // not write it back.
        Assert.Equal("", Pref("volFX"));
    }

    [Fact]
    public void Awake_primer_arranque_y_los_siguientes()
    {
        // These prefs are stored without firstExecutionINT, so the first launch ignores them:
        // volFX is written as 1 and muteAll stays false.
        PlayerPrefs.SetInt("muteAll", 1);
        PlayerPrefs.SetFloat("volFX", 0.25f);
        Run("load menu");
        Assert.Equal("1", Pref("volFX"));
        Assert.Equal("False", Show("Persistente.NoDestruirAlCargar.muteAll"));

        // With firstExecutionINT set, the next launch reads every stored value, and jumpPos is
        // rebuilt from jumpPos.x with 0 for the other parts.
        PlayerPrefs.SetInt("firstExecutionINT", 1);
        PlayerPrefs.SetFloat("volMus", 0.5f);
        PlayerPrefs.SetInt("useJoystick", 1);
        PlayerPrefs.SetString("nombreJugador", "Ana");
        PlayerPrefs.SetFloat("jumpPos.x", 2);
        // quit followed by load starts a new launch that reads the prefs again.
        Run("quit", "load menu");
        Assert.Equal("0.5", Show("Persistente.NoDestruirAlCargar.volMus"));
        Assert.Equal("True", Show("Persistente.NoDestruirAlCargar.muteAll"));
        Assert.Equal("True", Show("Persistente.NoDestruirAlCargar.useJoystick"));
        Assert.Equal("Ana", Show("Persistente.NoDestruirAlCargar.playerNameSTR"));
        Assert.Equal("(2, 0, 0)", Show("Persistente.NoDestruirAlCargar.jumpPos"));
    }

    [Fact]
    public void Efectos_al_volumen_actual_y_mute_no_pierde_el_volumen()
    {
        Assert.Contains("sonido menu volumen 1", Run("load menu"));
        Run("set Persistente.NoDestruirAlCargar.volFX 0.6", "set Persistente.NoDestruirAlCargar.muteAll true");
        // The round trip through Final replays the menu sound. While muted it plays at 0, and
        // after unmuting it plays at 0.6, so muting never overwrote volFX.
        Assert.Contains("sonido menu volumen 0", Run("load Final", "load menu"));
        Run("set Persistente.NoDestruirAlCargar.muteAll false");
        Assert.Contains("sonido menu volumen 0.6", Run("load Final", "load menu"));
    }

    [Fact]
    public void Nombre_se_guarda_y_el_texto_de_ejemplo_da_Jugador()
    {
        Run("load menu", "set NombreJugador.InputField.text Ana", "call NombreJugador.NombreJugador.GuardarNombreJugador");
        Assert.Equal("Ana", Pref("nombreJugador"));
        Run("load Final");
        Assert.Equal("Ana", Show("nombre.Text.text"));
        Run("quit", "load menu");
        Assert.Equal("Ana", Show("NombreJugador.InputField.text"));

        // Saving the placeholder text sets the name held in memory to "Jugador" but leaves the
        // stored pref as "Ana".
        Run("set NombreJugador.InputField.text Escribe aquí tu nombre", "call NombreJugador.NombreJugador.GuardarNombreJugador");
        Assert.Equal("Jugador", Show("Persistente.NoDestruirAlCargar.playerNameSTR"));
        Assert.Equal("Ana", Pref("nombreJugador"));
    }

    [Fact]
    public void Opciones_generales_guardar_borrar_y_bloqueos()
    {
        Run("load OpcionesGenerales");
        Assert.Equal("1", Show("volFX.Slider.value"));
        // One frame lets the scene apply the toggles: mute locks both sliders and greys their
        // labels, and joystick mode locks the position button.
        Run("set muteAll.Toggle.isOn true", "set useJoystick.Toggle.isOn true", "set volFX.Slider.value 0.4", "frames 1");
        Assert.Equal("False", Show("volMus.Slider.interactable"));
        Assert.Equal("False", Show("volFX.Slider.interactable"));
        Assert.Equal(Color.gray.ToString(), Show("volFXTXT.Text.color"));
        Assert.Equal("False", Show("changeJoyPosBTN.Button.interactable"));

        // saveOptions false writes nothing beyond the first-launch value of 1, resetOptions true
        // deletes the keys, and resetOptions false keeps what saveOptions true stored.
        Run("call OpcionesGenerales.OpcionesGenerales.saveOptions false");
        Assert.Equal("1", Pref("volFX"));
        Run("call OpcionesGenerales.OpcionesGenerales.resetOptions true");
        Assert.Equal("", Pref("volFX"));
        Run("call OpcionesGenerales.OpcionesGenerales.saveOptions true", "call OpcionesGenerales.OpcionesGenerales.resetOptions false");
        Assert.Equal("0.4", Pref("volFX"));
        Assert.Equal("1", Pref("muteAll"));
        Assert.Equal("1", Pref("useJoystick"));
    }

    [Fact]
    public void Opciones_generales_guardadas_siguen_tras_abrir_Opciones()
    {
        // Opening Opciones after saving must not reset the general options, and the first-launch
        // flag remains 1.
        Run("load OpcionesGenerales", "set volFX.Slider.value 0.4", "call OpcionesGenerales.OpcionesGenerales.saveOptions true", "load Opciones", "quit");
        Assert.Equal("1", Pref("firstExecutionINT"));
        Run("load menu");
        Assert.Equal("0.4", Show("Persistente.NoDestruirAlCargar.volFX"));
    }

    [Fact]
    public void Controles_en_su_sitio_guardado_y_ocultos_con_joystick()
    {
        Run("load Opciones");
        // (-6, -3, 0) is the joystick position when nothing has been saved.
        Assert.Equal("(-6, -3, 0)", Show("joystick.Transform.position"));
        Run("set saltar.Transform.position 1 2 0", "call Opciones.Opciones.saveOptions true", "quit", "load 1-1");
        Assert.Equal("(1, 2, 0)", Show("saltar.Transform.position"));
        Assert.Equal("True", Show("controles-tactiles.Canvas.enabled"));

        // The position 3 3 is discarded because saveOptions is false, and resetOptions false keeps
        // the saved 1.
        Run("load Opciones", "set saltar.Transform.position 3 3 0", "call Opciones.Opciones.saveOptions false", "call Opciones.Opciones.resetOptions false");
        Assert.Equal("1", Pref("jumpPos.x"));
        Run("call Opciones.Opciones.resetOptions true");
        Assert.Equal("", Pref("jumpPos.x"));
        // With useJoystick stored, the next launch disables the touch canvas.
        PlayerPrefs.SetInt("useJoystick", 1);
        Run("quit", "load 1-1");
        Assert.Equal("False", Show("controles-tactiles.Canvas.enabled"));
    }

    [Fact]
    public void Jugador_corre_salta_y_rebota()
    {
        // Twenty frames are enough for the player to land at y 0.5 and start the waiting
        // animation.
        Run("load 1-1", "frames 20");
        Assert.Equal("True", Show("Player.Controller2D.collisions.below"));
        Assert.Equal(0.5f, Y("Player"), 3);
        Assert.Contains("True", Run("call Player.Animator.GetBool isWaiting"));

        Run("touch Horizontal 1", "frames 30");
        float tactil = X("Player");
        Assert.Contains("True", Run("call Player.Animator.GetBool isWalking"));
        PlayerPrefs.SetInt("useJoystick", 1);
        Run("touch Horizontal 0", "load 1-1", "axis Horizontal 1", "frames 30");
        // Over the same 30 frames, the joystick axis carries the player 1.2 times as far as touch
        // input.
        Assert.Equal(tactil * 1.2f, X("Player"), 1);

        Run("axis Horizontal 0");
        // The first jump plays its sound at 0.33. A second jump in the air rises more than 1 unit,
        // and a third plays no jump sound.
        Assert.Contains("sonido salto volumen 0.33", Run("press Jump", "frames 10"));
        float alto = Y("Player");
        Run("press Jump", "frames 10");
        Assert.True(Y("Player") > alto + 1);
        Assert.DoesNotContain("salto", Run("press Jump", "frames 10"));
        Run("frames 120");
        Assert.Equal(0.5f, Y("Player"), 3);

        // Setting jumpOnEnemy while grounded lifts the player above y 1 within 10 frames.
        Run("set Persistente.NoDestruirAlCargar.jumpOnEnemy true", "frames 10");
        Assert.True(Y("Player") > 1);
    }

    [Fact]
    public void Controller2D_para_en_pared_y_techo_y_desliza()
    {
        // Walking right stops at x 9.5 against the wall. Holding on to it slows the fall to
        // between 0.1 and 1 unit in 10 frames, and a wall jump pushes the player left.
        Run("load 1-1", "touch Horizontal 1", "frames 150");
        Assert.Equal(9.5f, X("Player"), 3);
        Assert.Equal("True", Show("Player.Controller2D.collisions.right"));
        Run("touch Jump", "frames 30");
        float alto = Y("Player");
        Run("frames 10");
        Assert.Equal("True", Show("Player.Controller2D.collisions.right"));
        Assert.InRange(alto - Y("Player"), 0.1f, 1f);
        alto = Y("Player");
        Run("touch Jump", "frames 5");
        Assert.True(X("Player") < 9.2f);
        Assert.InRange(Y("Player") - alto, 0f, 1f); // wallJumpOff.y, no el salto entero

        // Starting at x -5 and jumping reaches a ceiling that caps the peak at 2.5, and
        // collisions.above is set on at least one frame.
        Run("touch Horizontal 0", "load 1-1", "set Player.Transform.position -5 0.5 0", "frames 5", "touch Jump");
        float techo = 0;
        bool arriba = false;
        for (int i = 0; i < 20; i++)
        {
            Run("frames 1");
            techo = Math.Max(techo, Y("Player"));
            arriba |= Show("Player.Controller2D.collisions.above") == "True";
        }
        Assert.Equal(2.5f, techo, 3);
        Assert.True(arriba);
    }

    [Fact]
    public void Caer_cuesta_una_vida_y_la_ultima_da_Game_Over()
    {
        // Walking left off the edge plays the death sound and drops lives from 3 to 2 on both the
        // label and the persistent counter.
        string caida = Run("load 1-1", "touch Horizontal -1", "frames 180");
        Assert.Contains("sonido muerte volumen 1", caida);
        Assert.Equal("2", Show("vidas.Text.text"));
        Assert.Equal("2", Show("Persistente.NoDestruirAlCargar.vidasRestantes"));

        // The lives label reads 0 here, so the next death loads Game_Over.
        Run("set vidas.Text.text 0");
        Assert.Contains("escena Game_Over", Run("frames 200"));
    }

    [Fact]
    public void Hamburguesas_se_lanzan_cada_medio_segundo_y_se_acaban()
    {
        // Fire1 and Attack on consecutive frames launch only one burger: splitting on the marker
        // gives 2 pieces, which means it appears exactly once.
        string lanzada = Run("load 1-1", "frames 1", "press Fire1", "frames 1", "press Attack", "frames 1");
        Assert.Equal(2, lanzada.Split("hamburguesa-lanzada").Length);
        Assert.Equal("4", Show("hamburguesas.Text.text"));
        Assert.Equal("4", Show("Persistente.NoDestruirAlCargar.hambRestantes"));
        Run("frames 10");
        Assert.True(X("hamburguesa(Clone)") > 1);

        // After 45 more frames, LeftControl launches again, so the count goes from 4 to 3.
        Run("frames 30", "touch Horizontal -1", "frames 5", "press LeftControl", "frames 1");
        Assert.Equal("3", Show("hamburguesas.Text.text"));

        // With the label at 0, Fire1 plays the empty sound and launches nothing.
        Run("set hamburguesas.Text.text 0", "frames 30");
        string vacia = Run("press Fire1", "frames 1");
        Assert.Contains("sonido sin-hamburguesas", vacia);
        Assert.DoesNotContain("lanzada", vacia);
    }

    [Fact]
    public void Checkpoint_una_vez_gira_una_vuelta_y_reaparece_encima()
    {
        // Sixty frames to the right reach the checkpoint. It stores a respawn point at (5, 3, 0),
        // and its message is gone by the 120-frame check, after one full turn.
        string toque = Run("load 1-1", "touch Horizontal 1", "frames 60", "touch Horizontal 0");
        Assert.Contains("sonido checkpoint volumen 1", toque);
        Assert.Equal("¡Checkpoint alcanzado!", Show("checkpoint-texto.Text.text"));
        Assert.Equal("(5, 3, 0)", Show("pirulo-guardado-alto.PiruloCheckpoint.respawnPos"));
        Run("frames 120");
        Assert.Equal("0", Show("pirulo-guardado-alto.Transform.rotation.eulerAngles.z"));
        Assert.StartsWith("error", Run("show checkpoint-texto.Text.text"));

        // Walking back and forth over the same checkpoint prints nothing, because it only fires
        // once.
        Assert.DoesNotContain("checkpoint", Run("touch Horizontal -1", "frames 40", "touch Horizontal 1", "frames 40"));
    }

    [Fact]
    public void Decorado_semitransparente_se_atraviesa_y_se_aclara()
    {
        // While the player overlaps the bush its alpha is 0.3. Once the player is past x -4 it
        // returns to 1.
        Run("load 1-1", "touch Horizontal -1", "frames 30");
        Assert.Equal("0.3", Show("arbusto.SpriteRenderer.color.a"));
        Run("frames 30");
        Assert.True(X("Player") < -4);
        Assert.Equal("1", Show("arbusto.SpriteRenderer.color.a"));
    }

    [Fact]
    public void Puntuaciones_suman_y_el_total_llega_al_final()
    {
        // The label values 1000, 74 and 30 add up to 1104, so the other 60 of the 1164 total comes
        // from the remaining inputs. Final shows the same total.
        Run("load Game_Over", "set Persistente.NoDestruirAlCargar.puntosSTR 1000", "set Persistente.NoDestruirAlCargar.tiempoRestante 37.8",
            "set Persistente.NoDestruirAlCargar.hambRestantes 2", "set Persistente.NoDestruirAlCargar.enemigosDestruidos 4", "load Puntuacion");
        Assert.Equal("1000", Show("subtotal.Text.text"));
        Assert.Equal("74", Show("tiempo.Text.text"));
        Assert.Equal("30", Show("vidas.Text.text"));
        Assert.Equal("1164", Show("total.Text.text"));
        Run("load Final");
        Assert.Equal("1164", Show("puntuacion.Text.text"));
    }

    [Fact]
    public void Nueva_partida_tres_vidas_y_nivel_1_1()
    {
        // Loading Game_Over resets the lives to 3 and the level to 1-1.
        Run("load 1-1", "set Persistente.NoDestruirAlCargar.vidasRestantes 1", "set Persistente.NoDestruirAlCargar.levelName 2-1", "load Game_Over");
        Assert.Equal("3", Show("Persistente.NoDestruirAlCargar.vidasRestantes"));
        Assert.Equal("1-1", Show("Persistente.NoDestruirAlCargar.levelName"));
    }

    [Fact]
    public void Texto_traducido_sigue_al_idioma()
    {
        Run("load menu");
        Assert.Equal("Jugar", Show("titulo.Text.text"));
        Run("language en");
        Assert.Equal("Play", Show("titulo.Text.text"));
        // Restores Spanish so that later tests, which expect Spanish text, see it.
        Run("language es");
    }
}
