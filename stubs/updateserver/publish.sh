#!/usr/bin/env bash
# Publishing step for the update server stand-in: writes Version.crp and ADPD103.crp into FOLDER, in the
# format AutoUpdate.DecryptFile reads: AES (Rijndael, 128-bit block), CBC, PKCS7 padding, key and IV both
# the UTF-8 bytes of AutoUpdate's Password constant.
# Usage: publish.sh VERSION_XML ZIP FOLDER
#   VERSION_XML: an AutoUpdateDef XML (<AutoUpdateDef><r_name/><r_wavetool_version>1.4.6</r_wavetool_version>...)
#   ZIP: the package, holding ADPD103/ADPD103_OpenMarket_WaveTool_Setup.exe
set -eu
password="PLACEHOLDER_KEY_"   # AutoUpdate.cs: private const string Password
hex=$(printf %s "$password" | od -An -tx1 | tr -d ' \n')
mkdir -p "$3"
openssl enc -aes-128-cbc -K "$hex" -iv "$hex" -in "$1" -out "$3/Version.crp"
openssl enc -aes-128-cbc -K "$hex" -iv "$hex" -in "$2" -out "$3/ADPD103.crp"
