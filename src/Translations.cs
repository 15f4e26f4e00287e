/*
 * Holds every localized string in the game as a two-level table. The outer key names a message,
 * and the inner key is a language code ("pt" or "en") that maps to the text to display.
 * TranslateHelpText.UpdateText reads it as texts[translationKey][currentLanguage].
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static, so there is no instance; the table is built once by the type initializer. Because the
/// field is public and not readonly, any code can replace or edit entries at runtime.
/// </summary>
public static class Translations
{
    /// <summary>
    /// Every entry below defines both "pt" and "en", so a listed key shows text for either code.
    /// Any other code, or an unlisted key, makes the lookup fail, and the caller keeps its old
    /// text. Keys use the default case-sensitive string comparer, so "Save" would not find "save".
    /// The initializer calls Add for each pair, so repeating an outer or inner key throws when the
    /// type is first used. Some values embed color tags that TMP_Text renders as rich text. For
    /// example, texts["save"]["en"] yields "Save".
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>
    {
        { "welcome_message", new Dictionary<string, string>
            {
                { "pt", "Bem-vindo ao jogo!" },
                { "en", "Welcome to the game!" }
            }
        },
        { "collect_guaranas_instruction", new Dictionary<string, string>
            {
                { "pt", "Colete todos os <color=#FFFF00>GUARANÁS</color> para achar a cura para a floresta e completar a fase" },
                { "en", "Collect all the <color=#FFFF00>GUARANAS</color> to find the cure for the forest and complete the level" }
            }
        },
        { "spikes_warning", new Dictionary<string, string>
            {
                { "pt", "Cuidado com os <color=#FFFF00>ESPINHOS</color> eles podem te ferir" },
                { "en", "Watch out for the <color=#FFFF00>SPIKES</color> they can hurt you" }
            }
        },
        { "animals_warning", new Dictionary<string, string>
            {
                { "pt", "Os <color=#FFFF00>ANIMAIS</color> também te machucam, tente evitar colidir com eles" },
                { "en", "<color=#FFFF00>ANIMALS</color> can hurt you too, try to avoid colliding with them" }
            }
        },
        { "wrong_direction_instruction", new Dictionary<string, string>
            {
                { "pt", "Direção errada, volte e tente ir por cima" },
                { "en", "Wrong direction, go back and try to go above" }
            }
        },
        { "wall_slide_instruction", new Dictionary<string, string>
            {
                { "pt", "Tente deslizar na parede para não cair nos obstáculos" },
                { "en", "Try sliding on the wall to avoid falling onto obstacles" }
            }
        },
        { "attack_warning", new Dictionary<string, string>
            {
                { "pt", "Ataque apenas os animais <color=#FFFF00>INFECTADOS</color>, se você atacar os outros animais a floresta vai te punir." },
                { "en", "Attack only the <color=#FFFF00>INFECTED</color> animals; if you attack the others, the forest will punish you." }
            }
        },
        { "collect_all_guaranas", new Dictionary<string, string>
            {
                { "pt", "Colete todos os guaranás para prosseguir para a próxima fase" },
                { "en", "Collect all guaranás to proceed to the next stage" }
            }
        },
        { "thank_you_message", new Dictionary<string, string>
            {
                { "pt", "Obrigado por jogar! Esperamos que tenha se divertido e vivido momentos incríveis. Seu apoio e feedback são fundamentais para continuarmos melhorando e criando novas experiências. Até a próxima aventura!" },
                { "en", "Thank you for playing! We hope you had fun and experienced amazing moments. Your support and feedback are essential for us to keep improving and creating new experiences. See you in the next adventure!" }
            }
        },
        //Menu principal
        { "new_game", new Dictionary<string, string>
            {
                { "pt", "Novo Jogo" },
                { "en", "New Game" }
            }
        },
        { "settings", new Dictionary<string, string>
            {
                { "pt", "Configurações" },
                { "en", "Settings" }
            }
        },
        { "credits", new Dictionary<string, string>
            {
                { "pt", "Créditos" },
                { "en", "Credits" }
            }
        },
        { "exit", new Dictionary<string, string>
            {
                { "pt", "Sair" },
                { "en", "Exit" }
            }
        },
        { "press_any_key", new Dictionary<string, string>
            {
                { "pt", "Pressione qualquer tecla para continuar" },
                { "en", "Press any key to continue" }
            }
        },
        // Aba de configurações> de vídeo
        { "video_title", new Dictionary<string, string>
            {
                { "pt", "VÍDEO" },
                { "en", "VIDEO" }
            }
        },
        { "video_resolution", new Dictionary<string, string>
            {
                { "pt", "Resolução" },
                { "en", "Resolution" }
            }
        },
        { "video_limit_fps", new Dictionary<string, string>
            {
                { "pt", "Limitar FPS" },
                { "en", "Limit FPS" }
            }
        },
        { "video_window_mode", new Dictionary<string, string>
            {
                { "pt", "Modo Janela" },
                { "en", "Window Mode" }
            }
        },
        { "video_vsync", new Dictionary<string, string>
            {
                { "pt", "V-SINC" },
                { "en", "V-SYNC" }
            }
        },
        // Aba de configurações > graficos
        { "graphic_title", new Dictionary<string, string>
            {
                { "pt", "GRÁFICO" },
                { "en", "GRAPHIC" }
            }
        },
        { "graphic_quality", new Dictionary<string, string>
            {
                { "pt", "Qualidade" },
                { "en", "Quality" }
            }
        },
        { "graphic_bloom", new Dictionary<string, string>
            {
                { "pt", "Bloom" },
                { "en", "Bloom" }
            }
        },
        { "graphic_ambient_occlusion", new Dictionary<string, string>
            {
                { "pt", "Oclusão Ambiental" },
                { "en", "Ambient Occlusion" }
            }
        },
        { "graphic_reflections", new Dictionary<string, string>
            {
                { "pt", "Reflexos" },
                { "en", "Reflections" }
            }
        },
        { "audio_title", new Dictionary<string, string>
            {
                { "pt", "ÁUDIO" },
                { "en", "AUDIO" }
            }
        },
        { "audio_global_volume", new Dictionary<string, string>
            {
                { "pt", "Volume Global" },
                { "en", "Global Volume" }
            }
        },
        { "audio_music", new Dictionary<string, string>
            {
                { "pt", "Músicas" },
                { "en", "Music" }
            }
        },
        { "audio_sfx", new Dictionary<string, string>
            {
                { "pt", "Efeitos Sonoros" },
                { "en", "Sound Effects" }
            }
        },
        // Aba de configurações > geral
        { "general_title", new Dictionary<string, string>
            {
                { "pt", "GERAL" },
                { "en", "GENERAL" }
            }
        },
        { "general_language", new Dictionary<string, string>
            {
                { "pt", "Linguagem" },
                { "en", "Language" }
            }
        },
        { "back_to_menu", new Dictionary<string, string>
            {
                { "pt", "Voltar ao Menu" },
                { "en", "Back to Menu" }
            }
        },
        { "save", new Dictionary<string, string>
            {
                { "pt", "Salvar" },
                { "en", "Save" }
            }
        },
        { "credits_thanks", new Dictionary<string, string>
            {
                { "pt", "Agradecemos o apoio e a orientação dos Professores, que contribuíram significativamente para o desenvolvimento deste projeto." },
                { "en", "We thank the Professors for their support and guidance, which contributed significantly to the development of this project." }
            }
        },
        { "credits_programmer", new Dictionary<string, string>
            {
                { "pt", "- Programador -" },
                { "en", "- Programmer -" }
            }
        },
        { "credits_artist", new Dictionary<string, string>
            {
                { "pt", "- Artista -" },
                { "en", "- Artist -" }
            }
        },
        { "credits_sound_designer", new Dictionary<string, string>
            {
                { "pt", "- Designer de Som -" },
                { "en", "- Sound Designer -" }
            }
        },
        { "jump_instruction", new Dictionary<string, string>
            {
                { "pt", "Pressione <color=#FFFF00>ESPAÇO</color> para pular" },
                { "en", "Press <color=#FFFF00>SPACE</color> to jump" }
            }
        },
        { "interact_instruction", new Dictionary<string, string>
            {
                { "pt", "Pressione <color=#FFFF00>E</color> para interagir" },
                { "en", "Press <color=#FFFF00>E</color> to interact" }
            }
        },
        { "climb_instruction", new Dictionary<string, string>
            {
                { "pt", "Ande em direção à parede e pressione <color=#FFFF00>SETA PARA CIMA</color> para escalar" },
                { "en", "Move toward the wall and press <color=#FFFF00>UP ARROW</color> to climb" }
            }
        },
        { "attack_instruction", new Dictionary<string, string>
            {
                { "pt", "Você pode atacá-lo com seu <color=#FFFF00>MACHADO</color> e seu <color=#FFFF00>ARCO E FLECHA</color>, para isso utilize os botões do <color=#FFFF00>MOUSE</color> ou as teclas <color=#FFFF00>O</color> e <color=#FFFF00>P</color>" },
                { "en", "You can attack it with your <color=#FFFF00>AXE</color> and <color=#FFFF00>BOW</color>, for that use the <color=#FFFF00>MOUSE</color> buttons or the keys <color=#FFFF00>O</color> and <color=#FFFF00>P</color>" }
            }
        },
        { "dash_instruction", new Dictionary<string, string>
            {
                { "pt", "Utilize o <color=#FFFF00>ARRANQUE</color> com a tecla <color=#FFFF00>SHIFT</color> para alcançar locais mais distantes" },
                { "en", "Use the <color=#FFFF00>DASH</color> with the <color=#FFFF00>SHIFT</color> key to reach farther places" }
            }
        },
        { "dash_direction_instruction", new Dictionary<string, string>
            {
                { "pt", "Você pode direcionar o <color=#FFFF00>ARRANQUE</color> se utilizá-lo enquanto pressiona as setas, tente utilizá-lo na <color=#FFFF00>DIAGONAL</color>" },
                { "en", "You can direct the <color=#FFFF00>DASH</color> if you use it while pressing the arrows, try to use it <color=#FFFF00>DIAGONALLY</color>" }
            }
        },
        { "use_what_you_learned_instruction", new Dictionary<string, string>
            {
                { "pt", "Utilize tudo o que aprendeu para seguir em frente" },
                { "en", "Use everything you learned to move forward" }
            }
        },
        { "level_controls", new Dictionary<string, string>
            {
                { "pt", "Pressione <color=#FFFF00>R</color> para <color=#FFFF00>RECOMEÇAR A FASE</color> ou <color=#FFFF00>M</color> para <color=#FFFF00>VOLTAR AO MENU</color>." },
                { "en", "Press <color=#FFFF00>R</color> to <color=#FFFF00>RESTART THE LEVEL</color> or <color=#FFFF00>M</color> to <color=#FFFF00>RETURN TO THE MENU</color>." }
            }
        },
    };
}
