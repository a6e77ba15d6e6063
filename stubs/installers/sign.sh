#!/usr/bin/env bash
# Makes the download server's copies of the installer stand-in, signed with test certificates
# made by Mono's makecert, cert2spc and signcode:
#   OUT/x64/Reader_kr_install.exe    signed by "CN=Adobe Test Signing"
#   OUT/talneTecPDFPluginSetup.exe   signed by "CN=talneTec Test Signing"
# and prints their FILE_ENC_HASH values (name,encHash) for the settings file.
# Usage: sign.sh OUT [INSTALLER_EXE]
set -eu
out=$1
exe=${2:-$(dirname "$0")/../out/installers/InstallerStandIn.exe}
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT

sign() { # signer file
  makecert -n "CN=$1 Test Signing" -r -sv "$work/$1.pvk" "$work/$1.cer" >/dev/null
  cert2spc "$work/$1.cer" "$work/$1.spc" >/dev/null
  signcode -spc "$work/$1.spc" -v "$work/$1.pvk" "$2" >/dev/null
  rm -f "$2.bak"
}

enc_hash() { # file
  sha256sum "$1" | cut -c1-64 | openssl enc -aes-256-cbc -pbkdf2 -a -A -pass pass:dorneVex-stand-in
}

mkdir -p "$out/x64"
cp "$exe" "$out/x64/Reader_kr_install.exe"
cp "$exe" "$out/talneTecPDFPluginSetup.exe"
sign Adobe "$out/x64/Reader_kr_install.exe"
sign talneTec "$out/talneTecPDFPluginSetup.exe"
echo "x64|Reader_kr_install.exe,$(enc_hash "$out/x64/Reader_kr_install.exe")"
echo "talneTecPDFPluginSetup.exe,$(enc_hash "$out/talneTecPDFPluginSetup.exe")"
