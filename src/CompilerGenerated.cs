// AI_BOSS_TERMINATOR.cs builds ModelHP's event delegates as CompilerGenerated.fw, the name the
// decompiler gave ModelHP.fw; the alias makes it that very delegate type.
global using CompilerGenerated = ModelHP;
